/*
 * Builds one HttpClient that uses either the given proxy or the system's, then runs each request
 * as a loop: build the URI, buffer the body once, send a fresh message, and on a 407 answer let a
 * ProxyAuthenticationRequired subscriber authenticate before repeating. A malformed URI or
 * unreadable content becomes InvalidRequestException, and transport errors become
 * NetworkException. Any other non-success code becomes RequestFailedException; a success returns
 * the body as text.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// Sends store requests over HTTP: GET when there is no body, POST with the body otherwise.
    /// </summary>
    public class HttpStoreRequestExecutor : IStoreRequestExecutor
    {
        private readonly HttpClient _client;
        private readonly IWebProxy _proxy;

        public event EventHandler<ProxyAuthenticationRequiredEventArgs> ProxyAuthenticationRequired;

        /// <summary>
        /// A null or empty proxyServer uses the system proxy.
        /// </summary>
        public HttpStoreRequestExecutor(string proxyServer)
        {
            var handler = new HttpClientHandler();
            if (!string.IsNullOrEmpty(proxyServer))
            {
                handler.Proxy = new WebProxy(proxyServer);
                handler.UseProxy = true;
            }

            // Used only to report the proxy address to the event. When no proxy was set here, the
            // handler's proxy is null and the default web proxy is used instead.
            _proxy = handler.Proxy ?? WebRequest.DefaultWebProxy;
            _client = new HttpClient(handler);
        }

        public async Task<string> ExecuteJsonRequest(Uri requestUri, string getParameters, HttpContent postParameters, Dictionary<string, string> requestHeaders = null)
        {
            Uri uri;
            byte[] body = null;
            try
            {
                uri = new Uri(requestUri.AbsoluteUri + getParameters);
                if (postParameters != null)
                {
                    // Read once, so that a request repeated after proxy authentication sends it again.
                    body = await postParameters.ReadAsByteArrayAsync();
                }
            }
            catch (Exception ex) when (ex is UriFormatException || ex is InvalidOperationException)
            {
                throw new InvalidRequestException(requestUri, getParameters, postParameters, requestHeaders, ex);
            }

            while (true)
            {
                HttpResponseMessage response;
                // A new message is built on each pass, since HttpClient refuses to send the same
                // request message twice.
                using (var request = CreateRequest(uri, postParameters, body, requestHeaders))
                {
                    try
                    {
                        response = await _client.SendAsync(request);
                    }
                    catch (InvalidOperationException ex)
                    {
                        throw new InvalidRequestException(requestUri, getParameters, postParameters, requestHeaders, ex);
                    }
                    catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException || ex is WebException)
                    {
                        throw new NetworkException(requestUri, getParameters, postParameters, requestHeaders, ex);
                    }
                }

                using (response)
                {
                    // Without a subscriber, or when the subscriber leaves Handled false, the 407
                    // falls through and is thrown as a failed request.
                    if (response.StatusCode == HttpStatusCode.ProxyAuthenticationRequired && OnProxyAuthenticationRequired(uri))
                    {
                        continue;
                    }

                    if (!response.IsSuccessStatusCode)
                    {
                        // The status is passed as its decimal number, e.g. "404".
                        throw new RequestFailedException(((int)response.StatusCode).ToString(), requestUri, getParameters, postParameters, requestHeaders);
                    }

                    return await response.Content.ReadAsStringAsync();
                }
            }
        }

        public void Dispose()
        {
            _client.Dispose();
        }

        private static HttpRequestMessage CreateRequest(Uri uri, HttpContent postParameters, byte[] body, Dictionary<string, string> requestHeaders)
        {
            // A non-null postParameters always leaves a buffered body, even an empty one, so it
            // always gives a POST.
            var request = new HttpRequestMessage(body == null ? HttpMethod.Get : HttpMethod.Post, uri);
            if (body != null)
            {
                request.Content = new ByteArrayContent(body);
                // The buffered copy has no headers of its own, so the original content's headers,
                // such as its content type, are copied onto it.
                foreach (var header in postParameters.Headers)
                {
                    request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }

            if (requestHeaders != null)
            {
                foreach (var header in requestHeaders)
                {
                    request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }

            return request;
        }

        /// <summary>
        /// Asks the host to authenticate the proxy; true when it did, and the request is to be sent again.
        /// </summary>
        private bool OnProxyAuthenticationRequired(Uri uri)
        {
            // Copied to a local so that the null check and the call see the same delegate if a
            // subscriber leaves in between.
            var handler = ProxyAuthenticationRequired;
            if (handler == null)
            {
                return false;
            }

            var args = new ProxyAuthenticationRequiredEventArgs { ProxyUrl = _proxy?.GetProxy(uri) };
            handler(this, args);
            return args.Handled;
        }
    }
}
