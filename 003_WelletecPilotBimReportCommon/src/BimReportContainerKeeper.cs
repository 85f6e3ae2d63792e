/*
 * Keeps report containers in one process-wide, thread-safe map keyed by access key, so code that
 * registers a container and code that later fetches or removes it share the same static store.
 */
using System.Collections.Concurrent;

namespace Welletec.Pilot.Bim.ReportCommon
{
    public static class BimReportContainerKeeper
    {
        private static ConcurrentDictionary<string, IBimReportContainer> _containers = new ConcurrentDictionary<string, IBimReportContainer>();

        public static void AddContainer(string accessKey, IBimReportContainer container)
        {
            // Adding under a key already present replaces the earlier container instead of
            // failing.
            _containers.AddOrUpdate(accessKey, container, (k, v) => container);
        }


        public static void RemoveContainer(string accessKey)
        {
            // Removing a key that is not present does nothing.
            _containers.TryRemove(accessKey, out _);
        }

        public static IBimReportContainer GetContainer(string accessKey)
        {
            // An unknown key leaves the container null, which is returned instead of an exception.
            _containers.TryGetValue(accessKey, out var container);

            return container;
        }

    }
}
