// Stand-in for the package-manager engine: a request, whose work runs when it is waited for.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;

namespace NationalInstruments.PackageManagement.Core
{
    /// <summary>
    /// One engine request. The work runs once, on the thread that first calls
    /// <see cref="WaitUntilRequestCompletes"/>; events of the request are raised on that thread.
    /// </summary>
    public sealed class PackageManagerRequest : IDisposable
    {
        private readonly Action<PackageManagerRequest> _work;
        private readonly List<string> _files = new List<string>();
        private readonly object _lock = new object();
        private bool _done;
        private Exception _error;

        internal PackageManagerRequest(Action<PackageManagerRequest> work)
        {
            _work = work;
        }

        /// <summary>Runs the request, if not run yet, and throws its failure: an <see cref="NIPkgException"/>, or the file system's exception.</summary>
        public void WaitUntilRequestCompletes()
        {
            lock (_lock)
            {
                if (!_done)
                {
                    _done = true;
                    try
                    {
                        _work(this);
                    }
                    catch (Exception ex)
                    {
                        _error = ex;
                    }
                }
            }
            if (_error != null)
            {
                ExceptionDispatchInfo.Capture(_error).Throw();
            }
        }

        /// <summary>Full paths of the files the request wrote.</summary>
        public IEnumerable<string> GetDownloadedFilenames() => _files.ToArray();

        internal void AddFile(string path) => _files.Add(path);

        public void Dispose()
        {
        }
    }
}
