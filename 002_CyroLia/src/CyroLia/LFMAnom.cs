/*
 * Fetches a session string over XML-RPC through a proxy generated from IStateName and returns the
 * second element of the array the call gives back. Any failure is passed to HandleException, which
 * shows an error dialog, and the caller receives null instead.
 */
using System;
using System.Net;
using System.IO;

using CookComputing.XmlRpc; // XMLRPC.NET
using System.Windows.Forms; // Forms

namespace CyroLia
{
    public class LFMAnom
    {
        public LFMAnom()
        {

        }

        public string getSession()
        {
            string[] SessionKey;
            IStateName proxy = XmlRpcProxyGen.Create<IStateName>();
            try
            {
                SessionKey = proxy.GetSession();
                // A null or one-element result throws here, so it also ends in the catch below and
                // yields null.
                return SessionKey[1];
            }
            catch (Exception e)
            {
                HandleException(e);
                return null;
            }
        }

        private void HandleException(Exception ex)
        {
            string caption = "Error";
            try
            {
                // Rethrowing lets the catch clauses pick a message by runtime type; the specific
                // ones come before Exception so they are reached.
                throw ex;
            }
            // Fault Exception
            catch (XmlRpcFaultException fex)
            {
                MessageBox.Show("Fault Response: " + fex.FaultCode + " " + fex.FaultString, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Web Exception
            catch (WebException wex)
            {
                MessageBox.Show("WebException: " + wex.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (wex.Response != null)
                {
                    // Closing the attached response releases its connection.
                    wex.Response.Close();
                }
            }
            // Misc. Exception
            catch (Exception e)
            {
                MessageBox.Show(e.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
