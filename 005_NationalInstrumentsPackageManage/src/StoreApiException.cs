using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// An exception provided by the Store API
    /// </summary>
    [Serializable]
    public class StoreApiException : Exception
    {
        /// <summary>
        /// Get all possible API status values.
        /// </summary>
        public enum StoreApiError
        {
            /// <summary>
            /// The request failed.
            /// </summary>
            RequestFailed = -125300,
            /// <summary>
            /// The response was invalid.
            /// </summary>
            InvalidResponse = -125301,
            /// <summary>
            /// The service definition was invalid.
            /// </summary>
            InvalidServiceDefinition = -125302,
            /// <summary>
            /// The request type was invalid.
            /// </summary>
            InvalidRequestType = -125303,
            /// <summary>
            /// The store item was not found.
            /// </summary>
            StoreItemNotFound = -125304,
            /// <summary>
            /// The request was invalid.
            /// </summary>
            InvalidRequest = -125305,
            /// <summary>
            /// Network communication failed.
            /// </summary>
            NetworkCommunicationFailed = -125306
        }

        /// <summary>
        /// Create a new instance of the StoreApiException class.
        /// </summary>
        /// <param name="error">The error that ocurred</param>
        /// <param name="message">A custom error message</param>
        /// <param name="args">Any args relating to the error</param>
        /// <param name="inner">The inner exception, if one exists</param>
        public StoreApiException(StoreApiError error, string message, IEnumerable<string> args = null, Exception inner = null)
            : base(message, inner)
        {
            // Error and Args are set after the base constructor, so the message is already fixed
            // and does not change if these are read later.
            Error = error;
            // A null args becomes an empty list, so Args is never null on a constructed instance;
            // ToList copies the sequence so later changes to the caller's collection do not show
            // through.
            Args = args != null ? args.ToList() : new List<string>();
        }

        /// <summary>
        /// Create a new instance of the StoreApiException class.
        /// </summary>
        /// <param name="error">The error that ocurred</param>
        /// <param name="args">Any args relating to the error</param>
        /// <param name="inner">The inner exception, if one exists</param>
        public StoreApiException(StoreApiError error, IEnumerable<string> args = null, Exception inner = null)
            : this(error, GetErrorDescription(error, args), args, inner)
        {
        }

        /// <summary>
        /// Used to deserialize the object.
        /// </summary>
        /// <param name="info">Serialized information</param>
        /// <param name="context">Serialization context</param>
        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        protected StoreApiException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Keys "Error" and "Args" must stay in step with GetObjectData, or old serialized data
            // can no longer be read.
            Error = (StoreApiError) info.GetValue("Error", typeof(StoreApiError));
            // Args is stored under its declared interface type; the concrete List written by
            // GetObjectData is what comes back.
            Args = (IReadOnlyList<string>) info.GetValue("Args", typeof(IReadOnlyList<string>));
        }

        /// <summary>
        /// Gets the error the existing exception represents.
        /// </summary>
        public StoreApiError Error { get; private set; }

        /// <summary>
        /// Gets the arguments relating to the error.
        /// </summary>
        public IReadOnlyList<string> Args { get; private set; }

        /// <summary>
        /// Used to serialize the object.
        /// </summary>
        /// <param name="info">Object to serialize info into</param>
        /// <param name="context">Serialization context</param>
        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(@"info");
            }
            // GetObjectData uses the same keys and types that the deserializing constructor reads.
            info.AddValue("Error", Error, typeof(StoreApiError));
            info.AddValue("Args", Args, typeof (IReadOnlyList<string>));
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Builds the default message for an error code. Every enum member needs a case here; an
        /// unknown value throws ArgumentException, which escapes from the constructor that supplied
        /// the code.
        /// </summary>
        private static string GetErrorDescription(StoreApiError error, IEnumerable<string> args)
        {
            string description;
            switch (error)
            {
                case StoreApiError.RequestFailed:
                    description = "Request failed with status code: '{0}'.";
                    break;
                case StoreApiError.InvalidResponse:
                    description = "Couldn't parse response from server for request '{0}'.";
                    break;
                case StoreApiError.InvalidServiceDefinition:
                    description = "Service Definition with serviceId '{0}' not found in response.";
                    break;
                case StoreApiError.InvalidRequestType:
                    description = "Invalid request type '{0}'.";
                    break;
                case StoreApiError.StoreItemNotFound:
                    description = "Store Item '{0}' not found..";
                    break;
                case StoreApiError.InvalidRequest:
                    description = "Invalid request sent to the Feed Locator API: {0}";
                    break;
                case StoreApiError.NetworkCommunicationFailed:
                    description = "Couldn't communicate to the Feed Locator API.";
                    break;
                default:
                    throw new ArgumentException("Invalid StoreApiError");
            }

            // args fill the {0} placeholder. For example, RequestFailed with args {"404"} gives
            // "Request failed with status code: '404'.". A null args leaves the template
            // unformatted, braces included. Placeholders beyond the number of args make
            // string.Format throw FormatException, and an empty args list does the same for
            // templates that contain {0}.
            return args != null ? string.Format(description, args.ToArray()) : description;
        }
    }
}
