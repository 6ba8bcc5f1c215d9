/*
 * Probes connectivity by sending a single web request to a URL and treating any response within a
 * time limit as proof of access. Classifies IP addresses as private or routable from their leading
 * bytes.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace LanviTia.TenDukeClients.Services.Helpers
{
    internal static class NetworkUtilities
    {
        /// <summary>
        /// Returns true for any HTTP response that arrives within timeoutMs. A timeout, any
        /// exception, or an error status (which HttpWebRequest raises as a WebException) yields
        /// false. timeoutMs serves both as the request Timeout and as the wait limit.
        /// </summary>
        public static async Task<bool> CheckForInternetConnection(int timeoutMs = 10000, string url = null)
        {
            try
            {
                if(url == null)
                    url = @"https://www.gstatic.com/generate_204";
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.KeepAlive = false;
                request.Timeout = timeoutMs;
                var responseTask = request.GetResponseAsync();
                // Racing against Task.Delay enforces the limit on the async call, since
                // HttpWebRequest.Timeout governs only the synchronous GetResponse.
                if (await Task.WhenAny(responseTask, Task.Delay(timeoutMs)) != responseTask)
                {
                    request.Abort();
                    // The abandoned task is still observed: reading its Exception keeps it from
                    // surfacing as unobserved, and a response that completes late is disposed.
                    _ = responseTask.ContinueWith(t => { var ignored = t.Exception; if (t.Status == TaskStatus.RanToCompletion) t.Result.Dispose(); }, TaskContinuationOptions.ExecuteSynchronously);
                    return false;
                }
                using (var response = (HttpWebResponse)await responseTask)
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        private static bool IsRoutableAddress(IPAddress addr)
        {
            if (addr == null)
            {
                return false;
            }
            else if (addr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
            {
                // IPv6 link-local and site-local addresses count as non-routable; every other IPv6
                // address counts as routable.
                return !(addr.IsIPv6LinkLocal || addr.IsIPv6SiteLocal);
            }
            else
            {
                Byte[] B = addr.GetAddressBytes();
                if (B[0] == 10)
                {
                    // Class A block, private network
                    return false;
                }
                else if (B[0] == 172 && B[1] >= 16 && B[1] <= 31)
                {
                    // Class B block, private network
                    return false;
                }
                else if (B[0] == 192 && B[1] == 168)
                {
                    // Class C block, private network
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
    }
}
