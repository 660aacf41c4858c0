/*
 * Contract for asynchronously resolving a service definition by id and version through a supplied
 * request executor, and for supplying a header dictionary.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Store.Models;

namespace NationalInstruments.PackageManagement.Store
{
    public interface IServiceDefinitionFactory
    {
        Task<ServiceDefinition> GetServiceDefinitionAsync(string serviceId, string serviceVersion, IStoreRequestExecutor requestExecutor);

        Dictionary<string, string> GetServiceNeededHeaders();
    }
}
