/*
 * Starts and stops one observer per hot folder config, keyed by the config's Guid. Starting copies
 * the config, replaces tokens in its paths, validates it, creates any missing folders and launches
 * an observer task. Stopping cancels that task's token and removes the folders it created,
 * provided they are empty. _activeObservations and _createdFolders hold the running state, so a
 * Guid is started at most once until it is stopped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using taldario.PDFCreator.Conversion.Settings;
using taldario.PDFCreator.Conversion.Settings.HotFolder.Enums;
using taldario.PDFCreator.Core.SettingsManagementInterface;
using taldario.PDFCreator.Core.Startup.HotFolder;
using taldario.PDFCreator.HotFolder.FileProcessors;
using taldario.PDFCreator.HotFolder.Utilities;
using taldario.PDFCreator.UI.Presentation.UserControls.HotFolder;
using taldario.PDFCreator.HotFolder.UsageStats;
using SystemInterface.IO;

namespace taldario.PDFCreator.HotFolder
{
    public class HotFolderObserverManager : IHotFolderObserverManager
    {
        private readonly IFileProcessorFactory _fileProcessorFactory;
        private readonly ISettingsProvider _settingsProvider;
        private readonly IHotFolderTokenHelper _hotFolderTokenHelper;
        private readonly IHotFolderConfigChecker _hotFolderConfigChecker;
        private readonly IDirectory _directory;
        private readonly IHotFolderUsageStatisticsManager _hotFolderUsageStatisticsManager;
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Maps each Guid to the token source of its running observer. StartWatching and IsRunning
        /// test for the presence of an entry.
        /// </summary>
        private readonly Dictionary<string, CancellationTokenSource> _activeObservations = new Dictionary<string, CancellationTokenSource>();
        /// <summary>
        /// Maps each Guid to the folders created for that config, so StopWatching deletes only
        /// those folders and never ones that already existed.
        /// </summary>
        private readonly Dictionary<string, List<string>> _createdFolders = new Dictionary<string, List<string>>();

        public HotFolderObserverManager(IFileProcessorFactory fileProcessorFactory,
            ISettingsProvider settingsProvider, IHotFolderTokenHelper hotFolderTokenHelper,
            IHotFolderConfigChecker hotFolderConfigChecker, IDirectory directory,
            IHotFolderUsageStatisticsManager hotFolderUsageStatisticsManager)
        {
            _fileProcessorFactory = fileProcessorFactory;
            _settingsProvider = settingsProvider;
            _hotFolderTokenHelper = hotFolderTokenHelper;
            _hotFolderConfigChecker = hotFolderConfigChecker;
            _directory = directory;
            _hotFolderUsageStatisticsManager = hotFolderUsageStatisticsManager;
        }

        /// <summary>
        /// Statistics are sent once for the whole set, after every config has been tried.
        /// </summary>
        public void StartWatchingAll()
        {
            foreach (var config in _settingsProvider.Settings.HotFolderSettings.HotFolderConfigs)
            {
                StartWatching(config);
            }
            _hotFolderUsageStatisticsManager.SendHotFolderInitStatistics(_settingsProvider.Settings.HotFolderSettings);
        }

        /// <summary>
        /// Configs that are not running also pass through StopWatching, which only logs for them.
        /// </summary>
        public void StopWatchingAll()
        {
            foreach (var config in _settingsProvider.Settings.HotFolderSettings.HotFolderConfigs)
            {
                StopWatching(config);
            }
        }

        public void StartWatching(HotFolderConfig config, bool sendStatistics = false)
        {
            // An inactive config, or a disabled hot folder feature, starts nothing and raises no
            // error.
            if (!config.IsActive || !_settingsProvider.Settings.HotFolderSettings.IsEnabled)
                return;

            if (!_activeObservations.TryGetValue(config.Guid, out _))
            {
                // Tokens are replaced in a copy, not in the config passed in.
                var updatedConfig = config.Copy();
                _hotFolderTokenHelper.ApplyTokens(updatedConfig);

                // When the check fails, nothing is created or recorded, so the Guid stays free for
                // a later attempt.
                if (!_hotFolderConfigChecker.CheckForStartingHotFolder(updatedConfig))
                {
                    return; //config error went unsolved dont start watching
                }
                // Keyed by the caller's Guid, which StopWatching uses to find these folders.
                _createdFolders[config.Guid] = CreateRequiredFolders(updatedConfig);
                // The returned task is not awaited. Errors inside the observer loop are logged by
                // the observer itself.
                StartWatchingConfig(updatedConfig);
                if (sendStatistics)
                    _hotFolderUsageStatisticsManager.SendHotFolderInitStatistics(_settingsProvider.Settings.HotFolderSettings);
            }
        }
        
        private Task StartWatchingConfig(HotFolderConfig config)
        {
            var cancellationTokenSource = new CancellationTokenSource();
            // Recorded before the observer starts, so IsRunning reports true at once.
            _activeObservations[config.Guid] = cancellationTokenSource;

            var observer = new HotFolderObserver(_fileProcessorFactory, _hotFolderUsageStatisticsManager);

            return observer.StartWatching(config, cancellationTokenSource);
        }

        public void StopWatching(HotFolderConfig config)
        {
            // An unknown Guid only produces the log line. Cancelling ends the observer loop, and
            // removing the entry lets the config be started again.
            if (_activeObservations.TryGetValue(config.Guid, out var cancellationTokenSource))
            {
                cancellationTokenSource.Cancel();
                _activeObservations.Remove(config.Guid);
                // Uses the stored list of resolved paths rather than the paths in config.
                DeleteCreatedDirectories(config);
            }
            _logger.Debug("Stopping to watch {0} at {1}", config.Guid, config.HotFolderPath);
        }

        public bool IsRunning(HotFolderConfig hotFolderConfig)
        {
            // True while an entry for the Guid exists, that is from StartWatching until
            // StopWatching.
            return _activeObservations.Any(kvp => kvp.Key == hotFolderConfig.Guid);
        }

        /// <summary>
        /// Creates the hot folder, and the source and unprintable folders when their mover is set
        /// to Directory. Returns the folders actually created, in creation order.
        /// </summary>
        private List<string> CreateRequiredFolders(HotFolderConfig config)
        {
            var createdFolders = new List<string>();

            if (!_directory.Exists(config.HotFolderPath))
            {
                _directory.CreateDirectory(config.HotFolderPath);
                createdFolders.Add(config.HotFolderPath);
            }

            if(config.SourceFileMover == FileMover.Directory && !_directory.Exists(config.SourceFilesPath))
            {
                _directory.CreateDirectory(config.SourceFilesPath);
                createdFolders.Add(config.SourceFilesPath);
            }

            if(config.UnprintableFileMover == FileMover.Directory && !_directory.Exists(config.UnprintableFilesPath))
            {
                _directory.CreateDirectory(config.UnprintableFilesPath);
                createdFolders.Add(config.UnprintableFilesPath);
            }

            return createdFolders;
        }

        private void DeleteCreatedDirectories(HotFolderConfig config)
        {
            if (!_createdFolders.TryGetValue(config.Guid, out var folders))
                return;

            // Deletes the longest path first, so a subfolder such as C:\Hot\Source Files is
            // removed before C:\Hot. Otherwise C:\Hot would still contain it and be skipped.
            foreach (var folder in folders.OrderByDescending(s => s.Length).ToList())
            {
                try
                {
                    if (!_directory.Exists(folder))
                        continue;

                    // A folder that holds any file or folder is kept, so only created folders that
                    // are empty get removed.
                    if (Directory.EnumerateFileSystemEntries(folder).Any())
                        continue;

                    _directory.Delete(folder);
                }
                catch
                {
                    //can throw if directory still in use -> ignore
                }
            }
            
            // Removed even when some folders could not be deleted, so those folders are not
            // retried on a later stop.
            _createdFolders.Remove(config.Guid);
        }
    }
}
