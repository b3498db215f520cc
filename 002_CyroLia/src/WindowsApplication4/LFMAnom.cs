/*
 * Requests a session value over XML-RPC through a proxy generated from the IStateName interface,
 * and returns the second element of the reply. On any failure, an error message box is shown and
 * null is returned instead.
 */
using System;
using System.Net;

namespace WindowsApplication4
{
    public class LFMAnom
    {
        public LFMAnom()
        { 
        }
        public string getSession()
        {
            string[] SessionKey;
            IStateName proxy = (IStateName)CookComputing.XmlRpc.XmlRpcProxyGen.Create(typeof(IStateName));
            try
            {
                SessionKey = proxy.GetSession();
                // A reply with fewer than two elements throws IndexOutOfRangeException, which
                // lands in the catch below and also yields null.
                return SessionKey[1];
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return null;
            }
        }
        private void HandleException(Exception ex)
        {
            const string MsgCaption = "Error";
            try
            {
                // Rethrowing lets the catch clauses pick the message by exception type; the
                // general Exception clause must stay last.
                throw ex;
            }
            catch (CookComputing.XmlRpc.XmlRpcFaultException fault)
            {
                System.Windows.Forms.MessageBox.Show("Fault Response: " + fault.FaultCode + " " + fault.FaultString,
                    MsgCaption, System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
            }
            catch (WebException webex)
            {
                System.Windows.Forms.MessageBox.Show("WebException: " + webex.Message,
                    MsgCaption, System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
                // Closing the error response releases its connection.
                if (webex.Response != null)
                    webex.Response.Close();
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message,
                    MsgCaption, System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
            }
        } // end of HandleException
    } // end of LFMAnom
}
