/*
 * Exceptions for failed store calls, each built on StoreApiException with a StoreApiError code.
 * One covers an unusable server response and keeps the response text. A request base, with
 * invalid-request and network variants, keeps the URI, query string, body and headers of the call.
 * The serializable types pair a serialization constructor with GetObjectData, which read and write
 * each value under the same name.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace NationalInstruments.PackageManagement.Store
{
    public class InvalidResponseException : StoreApiException
    {
        /// <summary>
        /// The request name is the only message argument of the InvalidResponse error.
        /// </summary>
        public InvalidResponseException(string requestName, string serverResponse, Exception inner = null)
            : base(StoreApiError.InvalidResponse, new string[] { requestName }, inner)
        {
            ServerResponse = serverResponse;
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        protected InvalidResponseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The name must match the one GetObjectData writes, or reading it back fails.
            ServerResponse = (string)info.GetValue("ServerResponse", typeof(string));
        }

        public string ServerResponse { get; private set; }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checked before anything is written, so a null info fails as an argument error rather
            // than partway through.
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            info.AddValue("ServerResponse", ServerResponse, typeof(string));
            base.GetObjectData(info, context);
        }
    }

    public class InvalidRequestException : RequestException
    {
        /// <summary>
        /// Takes no message arguments; the failure's details are the recorded request and any inner
        /// exception.
        /// </summary>
        public InvalidRequestException(
            Uri uri, string getParameters, HttpContent postParameters, Dictionary<string, string> headers, Exception inner = null)
            : base(StoreApiError.InvalidRequest, null, uri, getParameters, postParameters, headers, inner)
        {
        }
    }

    public class NetworkException : RequestException
    {
        /// <summary>
        /// Takes the NetworkCommunicationFailed code and no message arguments; the recorded request
        /// shows which call failed.
        /// </summary>
        public NetworkException(Uri uri, string getParameters, HttpContent postParameters, Dictionary<string, string> headers, Exception inner = null)
            : base(StoreApiError.NetworkCommunicationFailed, null, uri, getParameters, postParameters, headers, inner)
        {
        }
    }

    /// <summary>
    /// Records the full request (URI, query string, body, headers) that failed. The headers include
    /// the API key header, so they are kept in memory only and are not serialized with the error.
    /// </summary>
    public abstract class RequestException : StoreApiException
    {
        public RequestException(
            StoreApiError error, IEnumerable<string> args, Uri uri, string getParameters, HttpContent postParameters, Dictionary<string, string> headers, Exception inner = null)
            : base(error, args, inner)
        {
            Uri = uri;
            GetParameters = getParameters;
            PostParameters = postParameters;
            Headers = headers;
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        protected RequestException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // All four names are read, although GetObjectData always writes Headers as null, so a
            // deserialized exception has null Headers.
            Uri = (Uri)info.GetValue("Uri", typeof(Uri));
            GetParameters = (string)info.GetValue("GetParameters", typeof(string));
            PostParameters = (HttpContent)info.GetValue("PostParameters", typeof(HttpContent));
            Headers = (Dictionary<string, string>)info.GetValue("Headers", typeof(Dictionary<string, string>));
        }

        public Uri Uri { get; private set; }
        public string GetParameters { get; private set; }
        public HttpContent PostParameters { get; private set; }
        public Dictionary<string, string> Headers { get; private set; }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            info.AddValue("Uri", Uri, typeof(Uri));
            info.AddValue("GetParameters", GetParameters, typeof(string));
            info.AddValue("PostParameters", PostParameters, typeof(HttpContent));
            // The key is still added, with a null value, because the serialization constructor
            // reads it and GetValue throws when a name is missing.
            info.AddValue("Headers", null, typeof(Dictionary<string, string>));
            base.GetObjectData(info, context);
        }
    }
}
