/*
 * Builds the WCF client binding for a SOAP service reached over HTTPS and holds one endpoint
 * address. Each call returns a fresh BasicHttpBinding, so a caller can change its copy without
 * affecting other callers.
 */
using System;
using System.Text;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace eFileStoreLibrary.CyriVoSvcProxy
{
  public static class CyriVoSvcProxyLib
  {
    public static BasicHttpBinding GetBinding()
    {
      BasicHttpBinding oBinding = new BasicHttpBinding();

      oBinding.Name = "BasicHttpBinding_ICyriVoWCF";
      oBinding.CloseTimeout = new TimeSpan(0, 1, 0);
      oBinding.OpenTimeout = new TimeSpan(0, 1, 0);
      // Receiving gets ten minutes while open, close and send get one minute each, leaving time
      // for large replies to arrive.
      oBinding.ReceiveTimeout = new TimeSpan(0, 10, 0);
      oBinding.SendTimeout = new TimeSpan(0, 1, 0);
      oBinding.AllowCookies = false;
      oBinding.BypassProxyOnLocal = false;
      oBinding.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.StrongWildcard;
      oBinding.MaxBufferPoolSize = 524288;
      oBinding.MaxBufferSize = 209715200;
      // Both limits are 200 MiB (200 × 1024 × 1024). With Buffered transfer, WCF requires
      // MaxBufferSize to equal MaxReceivedMessageSize, so change them together.
      oBinding.MaxReceivedMessageSize = 209715200;
      oBinding.MessageEncoding = System.ServiceModel.WSMessageEncoding.Text;
      oBinding.TextEncoding = System.Text.Encoding.UTF8;
      oBinding.TransferMode = System.ServiceModel.TransferMode.Buffered;
      oBinding.UseDefaultWebProxy = true;

      // Transport security means the channel runs over HTTPS, so any endpoint used with this
      // binding needs an https address.
      oBinding.Security.Mode = BasicHttpSecurityMode.Transport;

      return oBinding;
    }

    public const string PELLDEBUG_URL = "https://soap.vendor.example/DebugSvc/";

  }
}
