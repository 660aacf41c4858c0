/*
 * Builds the absolute URI for each kind of store request from a service definition and a locale.
 * Every path has the form version/locale/resource, resolved against the definition's Base, or
 * against BaseInternal when preview is requested, and the item request appends the item id. The
 * locale is normalized once from the culture given to the constructor.
 */
using System;
using System.Globalization;
using NationalInstruments.PackageManagement.Store.Models;

namespace NationalInstruments.PackageManagement.Store
{
    public sealed class StoreUriProvider
    {
        private ServiceDefinition _serviceDefinition;
        private string _locale;

        public Uri BaseUri
        {
            // Parsed on each access, so an invalid or missing Base surfaces as an exception from
            // the Uri constructor when a request URI is built.
            get { return new Uri(_serviceDefinition.Base); }
        }

        public Uri PreviewUri
        {
            get { return new Uri(_serviceDefinition.BaseInternal); }
        }

        public string Version
        {
            get { return _serviceDefinition.Version; }
        }

        public string Locale
        {
            get
            {
                return _locale;
            }
            // Normalizes to a specific culture name, so "de" becomes "de-DE". "zh" is sent as
            // en-US, and a culture that cannot be found or that has an empty name, such as the
            // invariant culture, also falls back to en-US.
            set
            {
                const string defaultLocale = "en-US";
                const string chineseLocale = "zh";
                _locale = string.Empty;
                try
                {
                    //Store API does not yet understand what 'zh' is as a locale,
                    //even though it is a valid culture. So we need to convert to en-US before requesting
                    _locale = CultureInfo.CreateSpecificCulture(value == chineseLocale ? defaultLocale : value).Name;
                }
                catch (CultureNotFoundException)
                {
                }

                //If creating a culture does not get a valid culture code, use en-US as the locale
                if (string.IsNullOrEmpty(_locale))
                {
                    _locale = defaultLocale;
                }
            }
        }

        public StoreUriProvider(CultureInfo culture, ServiceDefinition serviceDefinition)
        {
            Locale = culture.Name;
            _serviceDefinition = serviceDefinition;
        }

        public Uri GetStoreUri(StoreRequestType requestType, StoreParameters parameters, bool usePreview)
        {
            const string relatedPath = "items/related";
            const string itemsPath = "items";
            const string categoriesPath = "categories";
            const string analyticsPath = "analytics/download";

            // Resolution follows the Uri rules for relative paths. With a base ending in "api/",
            // Version 2 and locale de-DE, an Item request for id 42 resolves to
            // api/2/de-DE/items/42. A base without the trailing slash loses its last segment.
            var uri = (usePreview) ? PreviewUri : BaseUri;
            switch (requestType)
            {
                case StoreRequestType.Categories:
                    return new Uri(uri, string.Format("{0}/{1}/{2}", Version, Locale, categoriesPath));

                // Package search maps to the related-items resource.
                case StoreRequestType.SearchPackage:
                    return new Uri(uri, string.Format("{0}/{1}/{2}", Version, Locale, relatedPath));

                case StoreRequestType.Items:
                    return new Uri(uri, string.Format("{0}/{1}/{2}", Version, Locale, itemsPath));

                case StoreRequestType.Item:
                    return new Uri(uri, string.Format("{0}/{1}/{2}/{3}", Version, Locale, itemsPath, parameters.ItemId));

                case StoreRequestType.AnalyticsDownloadStarted:
                    return new Uri(uri, string.Format("{0}/{1}/{2}/started", Version, Locale, analyticsPath));

                case StoreRequestType.AnalyticsDownloadCompleted:
                    return new Uri(uri, string.Format("{0}/{1}/{2}/completed", Version, Locale, analyticsPath));

                default:
                    // An unlisted request type is reported by its name.
                    throw new StoreApiException(StoreApiException.StoreApiError.InvalidRequestType, new string[] { requestType.ToString() });
            }
        }
    }
}
