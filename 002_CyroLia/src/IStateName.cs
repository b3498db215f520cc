using CookComputing.XmlRpc;

/// <summary>
/// The Last.fm radio service's session call, shared by both LFMAnom classes. Element 1 of the
/// reply is the session key.
/// </summary>
[XmlRpcUrl("http://ws.audioscrobbler.com/1.0/radio/xmlrpc.php")]
public interface IStateName
{
    [XmlRpcMethod("getSession")]
    string[] GetSession();
}
