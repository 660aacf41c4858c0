/*
 * Contract for finding the feeds that serve a given store package, returned asynchronously as a
 * list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Store.Models;

namespace NationalInstruments.PackageManagement.Store
{
    public interface IFeedFinderStrategy
    {
        Task<List<StoreItemFeed>> GetStoreFeedsAsync(StorePackage package);
    }
}
