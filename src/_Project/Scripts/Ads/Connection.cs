/*
 * Tests internet access by opening a read stream to a fixed web address; any exception yields
 * false. The call blocks until the request completes or fails, and both objects are disposed in
 * every case.
 */
using System;
using System.IO;
using System.Net;

namespace Advertise
{
    internal static class Connection
    {
        internal static bool HasInternetConnection()
        {
            WebClient webClient = null;
            Stream stream = null;
            try
            {
                webClient = new WebClient();
                stream = webClient.OpenRead("http://google.com");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (webClient != null) webClient.Dispose();
                if (stream != null) stream.Dispose();
            }
        }
    }
}
