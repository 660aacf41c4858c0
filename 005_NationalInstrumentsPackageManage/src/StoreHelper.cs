/*
 * Finds the feeds for one package version. It searches the store by package name and picks the
 * first major release that lists a matching version and whose virtual product package name equals
 * the package name. The StoreApi is either supplied directly or fetched from an async source on
 * first use and then cached. When no release matches, an empty feed list is returned instead of
 * null.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using NationalInstruments.PackageManagement.Store.Models;
using System;

namespace NationalInstruments.PackageManagement.Store
{
    public class StoreHelper : IFeedFinderStrategy
    {
        private StoreApi _storeApi;
        private Func<Task<StoreApi>> _storeApiSource;

        public StoreHelper(StoreApi storeApi)
        {
            _storeApi = storeApi;
        }

        public StoreHelper(Func<Task<StoreApi>> storeApiSource)
        {
            _storeApiSource = storeApiSource;
        }

        public async Task<List<StoreItemFeed>> GetStoreFeedsAsync(StorePackage package)
        {
            if (_storeApi == null)
            {
                _storeApi = _storeApi ?? await _storeApiSource();
            }

            var storeParameters = new StoreParameters
            {
                PackageName = package.Name
            };

            var searchResponse = await _storeApi.SearchPackageAsync(storeParameters);
            var storeItemPackage = searchResponse.Results.Where(release =>
                release.MatchedPackages.Any(p => p.Version == package.Version))
                .FirstOrDefault(release => release.VirtualProductPackageName == package.Name) ?? new StoreItemPackageSearchMajorRelease() { Feeds = new List<StoreItemFeed>()};
            int feedCount = storeItemPackage.Feeds.Count;
            return storeItemPackage.Feeds;
        }
    }
}
