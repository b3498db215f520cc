using CookComputing.XmlRpc;

// The fields are filled by the XML-RPC client.
#pragma warning disable 0649

namespace CyroLia
{
	/// <summary>
	/// The online subtitle service that SubtitleProperties asks. Every reply carries a status,
	/// "200 OK" when the call succeeded.
	/// </summary>
	[XmlRpcUrl("http://api.opensubtitles.org/xml-rpc")]
	public interface ISubtitleService
	{
		[XmlRpcMethod("LogIn")]
		SubtitleReply LogIn(string username, string password, string language, string useragent);

		[XmlRpcMethod("SearchSubtitles")]
		SubtitleReply SearchSubtitles(string token, SubtitleQuery[] queries);

		[XmlRpcMethod("DownloadSubtitles")]
		SubtitleReply DownloadSubtitles(string token, string[] ids);
	}

	public class SubtitleQuery
	{
		public string tag;
		public string moviebytesize;
	}

	/// <summary>
	/// A reply: the session token of LogIn, the subtitles found, or the files downloaded.
	/// </summary>
	public class SubtitleReply
	{
		public string status;
		public string token;
		public SubtitleData[] data;
	}

	/// <summary>
	/// A subtitle found (IDSubtitleFile, SubFileName, ...) or downloaded (idsubtitlefile, data: the
	/// gzipped file in base64).
	/// </summary>
	public class SubtitleData
	{
		public string IDSubtitleFile;
		public string SubFileName;
		public string SubLanguageID;
		public string SubDownloadsCnt;
		public string SubRating;
		public string idsubtitlefile;
		public string data;
	}
}
