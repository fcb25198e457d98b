/*
 * Shows one message box holding either the eFileStore service's "name: value" info lines or the
 * reason the service could not be reached. ServiceInfoText makes a single GetServiceInfo call
 * through the WCF client it is given. It closes the client on success and aborts it on any
 * failure, including a failure inside Close.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using eFileStoreHealthCheck.eFileStoreWebSvc;

namespace eFileStoreHealthCheck
{
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            MessageBox.Show(ServiceInfoText(new IeFileStoreServiceClient()), "eFileStore Health Check");
        }

        /// <summary>
        /// The service's info lines, one "NAME: value" a line, or the error when it can't be reached.
        /// </summary>
        public static string ServiceInfoText(IeFileStoreServiceClient client)
        {
            try
            {
                EFileStoreServiceInfo info = client.GetServiceInfo("");
                client.Close();
                return string.Join(Environment.NewLine, info.EFileStoreServiceInfoList.Select(l => l.Name + ": " + l.Value));
            }
            catch (Exception e)
            {
                // Abort is used rather than Close because Close on a faulted WCF channel would
                // throw again inside this catch.
                client.Abort();
                // GetBaseException gives the innermost cause, such as the socket error beneath a
                // WCF communication fault.
                return "eFileStore service could not be reached at " + client.Endpoint.Address + ":" + Environment.NewLine + e.GetBaseException().Message;
            }
        }
    }
}
