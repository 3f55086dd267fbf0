/*
 * Watches one hot folder and feeds its files, one at a time, to a file processor on a background
 * task. Both file system events and folder rescans push paths into FileQueue, and AddToQueue
 * signals the event that wakes the processing loop. StartWatching sets up the watcher and the
 * processor only on first use, scans for existing files, then runs the loop. The loop drains the
 * queue, rescans, and sleeps until the next signal. Cancellation disables events and sets the
 * signal so the loop can exit.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using taldario.PDFCreator.Conversion.Settings;
using taldario.PDFCreator.HotFolder.FileProcessors;
using taldario.PDFCreator.HotFolder.UsageStats;
using SystemInterface.IO;
using SystemWrapper.IO;

namespace taldario.PDFCreator.HotFolder
{
    public class HotFolderObserver
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Starts unset. AddToQueue and cancellation set it, and the single WaitOne in the loop
        /// consumes it, so several signals raised while the queue is being drained collapse into
        /// one wake-up.
        /// </summary>
        private readonly AutoResetEvent _resetEvent = new AutoResetEvent(false);
        private bool _isInitialized;
        private bool _isRunning;
        private IFileProcessor _fileProcessor;
        private readonly IFileUtil _fileUtil;
        private readonly IFileProcessorFactory _fileProcessorFactory;
        private readonly IHotFolderUsageStatisticsManager _hotFolderUsageStatisticsManager;
        private readonly IFileSystemWatcher _fileSystemWatcher;
        private CancellationTokenSource _cancellationTokenSource;
        private HotFolderConfig _config;

        /// <summary>
        /// AddToQueue skips a path that is already waiting here. The same path is accepted again
        /// once it has been dequeued.
        /// </summary>
        public ConcurrentQueue<string> FileQueue { get; } = new ConcurrentQueue<string>();

        public HotFolderObserver(IFileProcessorFactory fileProcessorFactory, IHotFolderUsageStatisticsManager hotFolderUsageStatisticsManager)
        {
            _fileSystemWatcher = new FileSystemWatcherWrap();
            _fileProcessorFactory = fileProcessorFactory;
            _hotFolderUsageStatisticsManager = hotFolderUsageStatisticsManager;
            _fileUtil = new FileUtil();
        }

        /// <summary>
        /// Counts files that passed the processability checks, including files moved as
        /// unprintable. It is incremented only by the processing loop.
        /// </summary>
        public int TotalProcessedFiles { get; private set; }

        /// <summary>
        /// The returned task runs the whole loop and ends only on cancellation or an unexpected
        /// error. Because the token is passed to Task.Run, a source that is already cancelled keeps
        /// the task from running at all.
        /// </summary>
        public Task StartWatching(HotFolderConfig config, CancellationTokenSource tokenSource)
        {
            if (_isInitialized && !_isRunning)
            {
                _isRunning = true;
            }

            _cancellationTokenSource = tokenSource;
            _config = config;
            return Task.Run(() =>
            {
                // Watcher handlers are attached only once. A second start on the same instance
                // reuses them and the existing processor.
                if (!_isInitialized)
                {
                    InitializeFileSystemWatcher();
                    InitializeFileProcessor();
                }

                _fileSystemWatcher.EnableRaisingEvents = true;
                // Registered on every start. The callback stops events and releases the wait so
                // the loop sees the cancellation.
                tokenSource.Token.Register(() =>
                {
                    _fileSystemWatcher.EnableRaisingEvents = false;
                    _resetEvent.Set();
                });
                _logger.Info("Starting to watch {0} at {1}", _config.Printer, _config.HotFolderPath);

                // Events are already enabled before this scan, so a file arriving in the meantime
                // may be reported twice. The duplicate check in AddToQueue drops the second report
                // while the first is still waiting.
                FindExistingFiles();
                
                _isRunning = true;
                ProcessFilesFromQueue();

            }, tokenSource.Token);
        }

        /// <summary>
        /// Cancellation stops the watcher's events and wakes the loop from WaitOne, so the loop
        /// ends. A later start raises the events again.
        /// </summary>
        public void StopWatching(HotFolderConfig config)
        {
            _isRunning = false;
            _cancellationTokenSource.Cancel();
        }

        public void AddToQueue(string filePath)
        {
            // Scans the queue linearly for an equal path, using an ordinal, case-sensitive
            // comparison. A usage statistic is sent only for paths that are actually added.
            if (FileQueue.Any(x => x.Equals(filePath))) return;
            _hotFolderUsageStatisticsManager.SendHotFolderDauStatistics();
            FileQueue.Enqueue(filePath);
            // Wakes the loop if it is waiting. If the loop is busy, the signal stays set and the
            // next WaitOne returns at once.
            _resetEvent.Set();
        }
        
        private void InitializeFileSystemWatcher()
        {
            _fileSystemWatcher.Path = _config.HotFolderPath;
            // Created and Changed go to the same handler, so one file can raise several events.
            // AddToQueue drops the repeats while the path is still waiting.
            _fileSystemWatcher.NotifyFilter = NotifyFilters.LastWrite
                                              | NotifyFilters.FileName
                                              | NotifyFilters.DirectoryName;
            _fileSystemWatcher.Created += FileEventHandler;
            _fileSystemWatcher.Changed += FileEventHandler;
            _isInitialized = true;
            _logger.Debug("FileSystemWatcher for \"{0}\" initialized.", _config.Printer);
        }

        private void InitializeFileProcessor()
        {
            _fileProcessor = _fileProcessorFactory.BuildFileProcessor(_config);
        }

        private void FindExistingFiles()
        {
            var listOfFiles = _fileUtil.GetListOfAllFilesInDirectory(_config.HotFolderPath);

            _logger.Trace("{0} files found in {1}", listOfFiles.Count, _config.Printer);

            foreach (var file in listOfFiles)
            {
                // Uses the same checks that ProcessFile runs, so excluded, hidden or locked files
                // are neither queued nor counted in statistics.
                if (_fileProcessor.IsFileProcessable(file))
                {
                    _logger.Info("Add existing file to processing with {0} in HotFolder {1}", _config.Printer, _config.HotFolderPath);
                    AddToQueue(file);
                }
            }
        }

        private void FileEventHandler(object sender, FileSystemEventArgs eventArgs)
        {
            _logger.Debug("{0} was created.", eventArgs.Name);
            _logger.Info("Add file to processing with {0} in HotFolder {1}", _config.Printer, _config.HotFolderPath);
            // Event paths are queued without pre-screening. ProcessFile runs the checks when the
            // path is dequeued.
            AddToQueue(eventArgs.FullPath);
        }

        private void ProcessFilesFromQueue()
        {
            try
            {
                while (_isRunning && !_cancellationTokenSource.IsCancellationRequested)
                {
                    while (FileQueue.IsEmpty == false)
                    {
                        if (FileQueue.TryDequeue(out var file))
                        {
                            try
                            {
                                _logger.Info("Processing file {0} with {1}",file, _config.Printer);
                                // Filtered results are not counted; Success and Unprintable
                                // results both are.
                                if (_fileProcessor.ProcessFile(file) != ProcessingResult.Filtered)
                                    TotalProcessedFiles++;
                            }
                            catch (Exception ex)
                            {
                                // An error with one file is logged, and the loop moves on to the
                                // next file.
                                _logger.Error($"An exception occured while trying to process the file {file}:\r\n{ex}");
                            }
                        }
                    }

                    if (_isRunning)
                    {
                        // Search for remaining files and wait for new ones
                        FindExistingFiles();
                        _resetEvent.WaitOne();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"An exception occured when processing files: {ex}");
            }
        }
    }
}
