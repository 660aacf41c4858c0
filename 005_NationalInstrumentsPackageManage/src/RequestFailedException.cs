using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// Exception thrown when an HTTP request returns a status code other than OK.
    /// </summary>
    [Serializable]
    public class RequestFailedException : RequestException
    {
        /// <summary>
        /// Create a new instance of the RequestFailedException class.
        /// </summary>
        /// <param name="httpStatusCode">The HTTP status code of the request</param>
        /// <param name="uri">The URI of the request</param>
        /// <param name="getParameters">The GET parameters of the request</param>
        /// <param name="postParameters">The POST parameters of the request</param>
        /// <param name="headers">Any additional headers</param>
        /// <param name="inner">The inner exception, if one exists</param>
        public RequestFailedException(string httpStatusCode, Uri uri, string getParameters, HttpContent postParameters,
            Dictionary<string, string> headers, Exception inner = null)
            : base(StoreApiException.StoreApiError.RequestFailed, new[] {httpStatusCode}, uri, getParameters,
                postParameters, headers, inner)
        {
            // Kept separately from Args so callers can read the status code without indexing the
            // argument list; the same string is also passed to the base as the sole format
            // argument.
            HttpStatusCode = httpStatusCode;
        }
        
        /// <summary>
        /// Used to deserialize the object.
        /// </summary>
        /// <param name="info">Serialized information</param>
        /// <param name="context">Serialization context</param>
        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        protected RequestFailedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The key must match the one written in GetObjectData, or deserialization throws
            // SerializationException.
            HttpStatusCode = (string) info.GetValue("HttpStatusCode", typeof (string));
        }

        /// <summary>
        /// Gets the HTTP status code of the request
        /// </summary>
        public string HttpStatusCode { get; private set; }

        /// <summary>
        /// Used to serialize the object.
        /// </summary>
        /// <param name="info">Object to serialize info into</param>
        /// <param name="context">Serialization context</param>
        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checked before any AddValue call so a null info fails with ArgumentNullException
            // instead of a NullReferenceException.
            if (info == null)
            {
                throw new ArgumentNullException(@"info");
            }
            // Written under the same key the deserializing constructor reads; the base call then
            // adds Error, Args and the standard exception fields.
            info.AddValue("HttpStatusCode", HttpStatusCode, typeof (string));
            base.GetObjectData(info, context);
        }
    }
}
