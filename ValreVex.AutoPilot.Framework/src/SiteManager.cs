using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using Infragistics.Win.UltraWinTree;
using ValreVex.AutoPilot.Framework.Archer;
using ValreVex.AutoPilot.Framework.Polling;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Framework
{
    /// <summary>Manages the site sessions and site sessions tree for AutoPilot.</summary>
    public static class SiteManager
    {
        /// <summary>Collection of networks</summary>
        public static NetworkCollection Networks { get; private set; }

        /// <summary>Manages the polling sources and stats.</summary>
        public static PollManager PollManager { get; private set; }

        /// <summary>Listens for UDP packets from ArgentOS devices</summary>
        public static ArcherUdpServer ArcherUdpServer { get; private set; }

        /// <summary>Reference to the networks tree.</summary>
        public static UltraTree FlexTree { get; set; }

        /// <summary>The path to the networks XML file.</summary>
        public static string Path { get; private set; }

        #region Initialize

        /// <summary>
        /// Also used as the number of polling slots created in InitializePollManager, so changing
        /// it changes both.
        /// </summary>
        private const int MaxSaveRetries = 10;

        /// <summary>
        /// Maps a device type name to a constructor taking one XmlNode; null until Initialize runs,
        /// and Deserialize throws while it is null.
        /// </summary>
        private static ConstructorDictionary<INetwork, string> s_networkConstructors;

        /// <summary>Initializes the Site Manager to find site session types in the specified assemblies.</summary>
        /// <param name="assemblies">A collection of assemblies to search site session types.</param>
        public static void Initialize(IEnumerable<Assembly> assemblies)
        {
            if (assemblies == null)
            {
                throw new ArgumentNullException("assemblies");
            }
            // Only types in these assemblies with an (XmlNode) constructor can be created, so an
            // empty list yields no network types.
            s_networkConstructors = new ConstructorDictionary<INetwork, string>(new[] { typeof(XmlNode) }, assemblies);

            Networks = new NetworkCollection();

            // Path names the single-file networks file; Load treats its presence as the signal to
            // convert to per-network files.
            Path = APPaths.UserFiles[AutoPilotUserFile.Networks];
        }

        /// <summary>
        /// Must run after Initialize, since it hands the current Networks collection to the poll
        /// manager. Creates slots numbered 0 to 9.
        /// </summary>
        public static void InitializePollManager()
        {
            var factory = new UnitPollerFactory();
            var slots = new Collection<IPollingSlot>();
            for (int i = 0; i < MaxSaveRetries; ++i)
            {
                slots.Add(new PollingSlot(factory, i));
            }
            PollManager = new PollManager(Networks, slots);
            // Archer units push their values over UDP instead of being polled; the server takes
            // them on a port of its own, which its subscriptions name to the units.
            ArcherUdpServer = new ArcherUdpServer(new UdpClientAdapter(0));
        }

        /// <summary>Initializes the site manager to find site types in the assemblies reference in the collection of type.</summary>
        /// <param name="networkTypes">A collection of site types to extract an assembly from.</param>
        public static void Initialize(IEnumerable<Type> networkTypes)
        {
            if (networkTypes == null)
            {
                throw new ArgumentNullException("networkTypes");
            }
            var assemblies = new List<Assembly>();
            foreach (var item in networkTypes)
            {
                assemblies.Add(item.Assembly);
            }
            Initialize(assemblies);
        }

        /// <summary>Initializes the Site Manager without searching any assemblies.</summary>
        public static void Initialize()
        {
            Initialize(new List<Assembly>());
        }

        #endregion Initialize

        /// <summary>Loads the networks Networks.xml file.  Assumes <see cref="Initialize"/> has been called.</summary>
        /// <exception cref="FileNotFoundException">If the networks file was not found.</exception>
        /// <exception cref="XmlException">If the networks file is invalid.</exception>
        public static void Load()
        {
            // If the old networks file exists, then convert it to the new format and clean up.
            if (File.Exists(Path))
            {
                // LoadOldFormat replaces Networks, then each network is written to its own file so
                // LoadNewFormat can read it back below.
                try
                {
                    LoadOldFormat();
                }
                catch (Exception ex)
                {
                    ApplicationLog.WriteEntry(ex, "Error in network XML file: " + Path);
                }
                foreach (var network in Networks)
                {
                    network.Save(APPaths.UserFolders[AutoPilotUserFolder.Networks]);
                }
                // File.Move throws if the destination exists, so any earlier .old file is removed
                // first.
                if (File.Exists(Path + ".old"))
                {
                    File.Delete(Path + ".old");
                }
                // Renaming rather than deleting keeps the old file but stops the conversion from
                // running again on the next start.
                File.Move(Path, Path + ".old");
            }

            // Always runs, so networks come from the per-network folder whether or not a
            // conversion happened.
            LoadNewFormat();
        }

        /// <summary>
        /// Rebuilds Networks from every *.xml file in the networks folder but the SNMP devices' own
        /// file; the file name without extension becomes the network name.
        /// </summary>
        private static void LoadNewFormat()
        {
            ((IList<INetwork>)Networks).Clear();
            lock (s_networkFiles)
            {
                s_networkFiles.Clear();
            }

            var files = Array.FindAll(Directory.GetFiles(APPaths.UserFolders[AutoPilotUserFolder.Networks], "*.xml"),
                file => !string.Equals(file, APPaths.UserFiles[AutoPilotUserFile.NetworkDevices], StringComparison.OrdinalIgnoreCase));

            // Measure how long it takes to process startup
            // (how long from when files[] was obtained until the Task.WaitAll).
            var beforeLoadAllInParallel = DateTime.Now;
            // At most 6 files are parsed at once; an empty folder just leaves Networks empty.
            LoadNInParallel(files, 6);
            var afterLoadAllInParallel = DateTime.Now;
            Console.Out.WriteLine(string.Format("Load10InParallel: LoadNewFormat: {0}",
                afterLoadAllInParallel - beforeLoadAllInParallel));
        }

        /// <summary>
        /// Wait blocks the loop until a running task releases a slot, so no more than
        /// maxConcurrency tasks run at a time. The semaphore is disposed only after WaitAll, once
        /// every task has released it.
        /// </summary>
        private static void LoadNInParallel(string[] files, int maxConcurrency)
        {
            using (var concurrencySemaphore = new SemaphoreSlim(maxConcurrency))
            {
                var tasks = new List<System.Threading.Tasks.Task>();
                foreach (var item in files)
                {
                    concurrencySemaphore.Wait();

                    var task = System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            // Add catches and logs its own exceptions, so one bad file neither
                            // faults the task nor stops the others.
                            Add(item);
                        }
                        finally
                        {
                            // Release sits in finally so a throwing load cannot use up a slot and
                            // stall the loop.
                            concurrencySemaphore.Release();
                        }
                    });

                    tasks.Add(task);
                }
                System.Threading.Tasks.Task.WaitAll(tasks.ToArray());
            }
        }

        /// <summary>
        /// Ignores its files argument and lists the folder again; nothing limits how many tasks run
        /// at once.
        /// </summary>
        private static void LoadAllInParallel(string[] files)
        {
            var tasks = new List<System.Threading.Tasks.Task>();
            foreach (var item in Directory.GetFiles(APPaths.UserFolders[AutoPilotUserFolder.Networks], "*.xml"))
            {
                try
                {
                    var task = System.Threading.Tasks.Task.Factory.StartNew(() => Add(item));
                    tasks.Add(task);
                }
                catch (Exception ex)
                {
                    ApplicationLog.WriteEntry(ex, "Error in network XML file: " + item);
                }
            }
            System.Threading.Tasks.Task.WaitAll(tasks.ToArray());
        }

        private static void LoadSequentially(string[] files)
        {
            foreach (var item in files)
            {
                try
                {
                    Add(item);
                }
                catch (Exception ex)
                {
                    ApplicationLog.WriteEntry(ex, "Error in network XML file: " + item);
                }
            }
        }

        /// <summary>
        /// Retries on IOException, for example when another process holds the file, sleeping 100 ms
        /// each time; the 51st failure rethrows, about 5 seconds in all.
        /// </summary>
        private static XmlDocument OpenNetworkXmlFile(string filename)
        {
            var networkData = new XmlDocument();
            var saveSuccessful = false;
            int retryCount = 0;

            while (!saveSuccessful)
            {
                try
                {
                    networkData.Load(filename);
                    saveSuccessful = true;
                }
                catch (IOException)
                {
                    if (++retryCount > 50)
                    {
                        throw;
                    }
                    saveSuccessful = false;
                    Thread.Sleep(100);
                }
            }

            return networkData;
        }

        /// <summary>
        /// The network files that Load read or Save wrote; Save deletes those whose network has
        /// been removed or renamed since, so that Load does not bring it back.
        /// </summary>
        private static readonly HashSet<string> s_networkFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Saves the networks on a thread-pool thread, so callers return at once.</summary>
        public static void BeginSave()
        {
            ThreadPool.QueueUserWorkItem(Save);
        }

        private static void Save(object unused)
        {
            Save();
        }

        /// <summary>
        /// Writes every network that belongs in the network files to its own file in the networks
        /// folder, the files Load reads. An attempt that fails (a file held by another process) is
        /// retried up to MaxSaveRetries times, 100 ms apart.
        /// </summary>
        public static void Save()
        {
            int i;
            for (i = 0; i < MaxSaveRetries; i++)
            {
                try
                {
                    Serialize(APPaths.UserFolders[AutoPilotUserFolder.Networks]);
                }
                catch (Exception)
                {
                    Thread.Sleep(100);
                    continue;
                }
                break;
            }
            if (i >= MaxSaveRetries)
            {
                ApplicationLog.WriteEntry(System.Diagnostics.EventLogEntryType.Warning, "Unable to update the network files.");
            }
        }

        /// <summary>
        /// Network types marked not to be included (the SNMP devices, which keep their own file)
        /// are skipped.
        /// </summary>
        private static void Serialize(string folder)
        {
            lock (s_serializationLock)
            {
                var saved = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                using (Networks.CreateReaderLock())
                {
                    foreach (var network in Networks)
                    {
                        if (IncludeInNetworkFile(network.GetType()))
                        {
                            network.Save(folder);
                            saved.Add(System.IO.Path.Combine(folder, network.NetworkName + ".xml"));
                        }
                    }
                }
                lock (s_networkFiles)
                {
                    foreach (var file in s_networkFiles)
                    {
                        if (!saved.Contains(file))
                        {
                            File.Delete(file);
                        }
                    }
                    s_networkFiles.Clear();
                    s_networkFiles.UnionWith(saved);
                }
            }
        }

        private static INetwork CreateNetworkFromXml(string filename)
        {
            var networkData = OpenNetworkXmlFile(filename);

            // The root element's DeviceType picks the constructor; a missing or empty attribute
            // falls back to ArcPlus.
            var deviceType = networkData.DocumentElement.GetAttribute("DeviceType");
            if (string.IsNullOrEmpty(deviceType))
            {
                // For backwards compatibility, assume that the network is an ArgentOS device.
                // The old networks XML file did not have a DeviceType attribute.
                deviceType = "ArcPlus";
            }
            try
            {
                // A throwing network constructor surfaces as TargetInvocationException and is
                // logged here, returning null. Other exceptions reach the caller.
                var network = s_networkConstructors.CreateInstance(deviceType, new object[] { networkData.DocumentElement });
                if (network != null)
                {
                    // Set after construction, since the name comes from the file name and not from
                    // the XML.
                    network.NetworkName = System.IO.Path.GetFileNameWithoutExtension(filename);
                    return network;
                }
            }
            catch (TargetInvocationException ex)
            {
                ApplicationLog.WriteFormattedEntry(ex, "Unable to read network data from {0}.", filename);
            }

            return null;
        }

        /// <summary>
        /// Used for startup loading and for single files. All exceptions are logged, not thrown,
        /// and a null network is skipped. The writer lock guards the shared collection against
        /// concurrent loaders.
        /// </summary>
        public static void Add(string filename)
        {
            try
            {
                var network = CreateNetworkFromXml(filename);
                if (network != null)
                {
                    using (Networks.CreateWriterLock())
                    {
                        Networks.Add(network);
                    }
                    lock (s_networkFiles)
                    {
                        s_networkFiles.Add(filename);
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteEntry(ex, "Error in network XML file: " + filename);
            }
        }

        /// <summary>
        /// Reloads every network whose name matches the file name. Enumerates Networks without
        /// taking the writer lock.
        /// </summary>
        public static void Update(string filename)
        {
            var name = System.IO.Path.GetFileNameWithoutExtension(filename);
            foreach (var network in Networks)
            {
                if (network.NetworkName == name)
                {
                    var networkData = OpenNetworkXmlFile(filename);
                    network.LoadXml(networkData.DocumentElement);
                    // LoadXml ignores NetworkName, so it is restored afterwards.
                    network.NetworkName = name; // NetworkName is ignored in LoadXml.
                }
            }
        }

        /// <summary>
        /// Removes by name, the file name without extension, under the writer lock.
        /// </summary>
        public static void Delete(string filename)
        {
            using (Networks.CreateWriterLock())
            {
                Networks.Remove(System.IO.Path.GetFileNameWithoutExtension(filename));
            }
        }

        /// <summary>
        /// Fallback order is main file, then .backup, then an empty collection. Each unreadable
        /// file is copied to a .bad file first, with copy errors ignored.
        /// </summary>
        private static void LoadOldFormat()
        {
            try
            {
                Networks = Deserialize(Path);
            }
            catch
            {
                var backupPath = Path + ".backup";
                ApplicationLog.WriteEntry(System.Diagnostics.EventLogEntryType.Warning, "Error loading Networks.xml.  Loading Networks.bak...");
                // Copy Networks.xml to Networks.xml.bad if it won't cause errors.
                try { File.Copy(Path, Path + ".bad", true); }
                catch { }
                // Then try to load Networks.xml.backup
                try
                {
                    Networks = Deserialize(backupPath);
                }
                catch
                {
                    ApplicationLog.WriteEntry(System.Diagnostics.EventLogEntryType.Warning, "Error loading Networks.bak.  Resetting networks.");
                    // Copy Networks.xml.backup to Networks.xml.backup.bad if it won't cause errors.
                    try { File.Copy(backupPath, backupPath + ".bad", true); }
                    catch { }
                    // Networks is left empty and valid before the exception reaches Load.
                    Networks = new NetworkCollection();
                    throw;
                }
            }
        }

        private static object s_serializationLock = new object();

        /// <summary>
        /// Caches per type whether its NetworkTypeNameAttribute asks to be included; types without
        /// the attribute are cached as false.
        /// </summary>
        private static bool IncludeInNetworkFile(Type type)
        {
            lock (s_includedTypesLock)
            {
                if (!s_includedTypes.ContainsKey(type))
                {
                    var include = false;
                    var attributes = type.GetCustomAttributes(typeof(NetworkTypeNameAttribute), false);
                    if (attributes != null && attributes.Length > 0)
                    {
                        include = ((NetworkTypeNameAttribute)attributes[0]).IncludeInNetworkFile;
                    }
                    s_includedTypes.Add(type, include);
                }
            }
            // Read outside the lock; the entry was added just above.
            return s_includedTypes[type];
        }

        private static Dictionary<Type, bool> s_includedTypes = new Dictionary<Type, bool>();
        private static object s_includedTypesLock = new object();

        private static NetworkCollection Deserialize(string fileName)
        {
            if (s_networkConstructors == null)
            {
                throw new InvalidOperationException("SiteManager is not initialized");
            }

            var networks = new NetworkCollection();

            // Serializes reads of the old-format file across threads.
            lock (s_serializationLock)
            {
                if (File.Exists(fileName))
                {
                    var doc = new XmlDocument();

                    var success = false;
                    int retryCount = 0;
                    while (!success)
                    {
                        try
                        {
                            doc.Load(fileName);
                            success = true;
                        }
                        catch (IOException)
                        {
                            // Same retry rule as OpenNetworkXmlFile: 100 ms apart, rethrow after
                            // 50 retries.
                            if (++retryCount > 50)
                            {
                                throw;
                            }
                            success = false;
                            Thread.Sleep(100);
                        }
                    }

                    // Each Network child element becomes one network. Failures are logged and
                    // skipped, so the result may hold fewer networks than the file.
                    foreach (XmlElement siteElement in doc.DocumentElement.SelectNodes("Network"))
                    {
                        var deviceType = siteElement.GetAttribute("DeviceType");
                        if (string.IsNullOrEmpty(deviceType))
                        {
                            // For backwards compatibility, assume that the network is an ArgentOS device.
                            // The old networks XML file did not have a DeviceType attribute.
                            deviceType = "ArcPlus";
                        }
                        try
                        {
                            var network = s_networkConstructors.CreateInstance(deviceType, new object[] { siteElement });
                            if (network != null)
                            {
                                networks.Add(network);
                            }
                        }
                        catch (TargetInvocationException ex)
                        {
                            ApplicationLog.WriteFormattedEntry(ex, "Unable to read network data from {0}.", fileName);
                        }
                    }
                }
                else
                {
                    // A missing file is an error here, unlike an unreadable network element.
                    throw new FileNotFoundException("The networks XML file is missing", fileName);
                }
            }

            return networks;
        }
    }
}
