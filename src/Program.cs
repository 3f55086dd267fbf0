/*
 * Runs the hot folder watcher as a console program: reads the JSON settings file named by the
 * single argument, wires the hot folder module to concrete services, starts all watchers and
 * blocks until Ctrl+C, then stops them and shuts down logging. BuildHotFolderObserverManager takes
 * the settings provider and conversion helper as arguments; Main passes the file's settings and
 * FileConversionHelper.
 */
using System;
using System.Threading;
using NLog;
using taldario.PDFCreator.Conversion.Jobs;
using taldario.PDFCreator.Conversion.Settings.GroupPolicies;
using taldario.PDFCreator.Core.Controller;
using taldario.PDFCreator.Core.DirectConversion;
using taldario.PDFCreator.Core.Printing.Printer;
using taldario.PDFCreator.Core.Services.EnvironmentDetection;
using taldario.PDFCreator.Core.SettingsManagement;
using taldario.PDFCreator.Core.SettingsManagementInterface;
using taldario.PDFCreator.Core.Startup.HotFolder;
using taldario.PDFCreator.Core.UsageStatistics;
using taldario.PDFCreator.HotFolder;
using taldario.PDFCreator.HotFolder.FileProcessors;
using taldario.PDFCreator.HotFolder.UsageStats;
using taldario.PDFCreator.HotFolder.Utilities;
using taldario.PDFCreator.Utilities;
using taldario.PDFCreator.Utilities.Threading;
using taldario.UsageStatistics;
using SystemWrapper.IO;

namespace taldario.PDFCreator
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Any count but one prints usage and exits with code 1.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Usage: HotFolder <settings file>");
                return 1;
            }

            // Info and above go to the console, configured here in code.
            LogManager.Setup().LoadConfiguration(builder => builder.ForLogger().FilterMinLevel(LogLevel.Info).WriteToConsole());

            // A missing or malformed settings file throws here, before any folder is watched.
            var hotFolderObserverManager = BuildHotFolderObserverManager(SettingsProvider.FromFile(args[0]), new FileConversionHelper());
            var stopRequested = new ManualResetEventSlim();
            Console.CancelKeyPress += (_, e) =>
            {
                // Cancel keeps Ctrl+C from ending the process at once, so the Wait below returns
                // and the watchers are stopped.
                e.Cancel = true;
                stopRequested.Set();
            };

            hotFolderObserverManager.StartWatchingAll();
            stopRequested.Wait();
            hotFolderObserverManager.StopWatchingAll();
            // Flushes and closes the NLog targets before the process exits.
            LogManager.Shutdown();
            return 0;
        }

        /// <summary>
        /// Joins the hot folder module with the program's parts.
        /// </summary>
        public static HotFolderObserverManager BuildHotFolderObserverManager(ISettingsProvider settingsProvider, IFileConversionHelper fileConversionHelper)
        {
            // One DirectoryWrap serves both the path utility and the observer manager.
            var directory = new DirectoryWrap();
            var fileProcessorFactory = new FileProcessorFactory(new FileAssoc(), settingsProvider, new PrinterHelper(),
                fileConversionHelper, new FileWrap(), new DirectConversionHelper(), new PathUtil(new PathWrap(), directory));
            // The statistics manager reads the same settings provider, so EnableUsageStatistics in
            // the settings file decides whether metrics are sent.
            var usageStatisticsManager = new HotFolderUsageStatisticsManager(new UsageStatisticsSender(), new OsHelper(),
                new UsageMetricFactory(), settingsProvider, new GpoSettings(), new ThreadManager(), new DomainDetector(), new DriveInfoHelper());

            // Paths in each config get their tokens such as <Username> through
            // HotFolderTokenHelper, and HotFolderConfigChecker decides whether the config may
            // start.
            return new HotFolderObserverManager(fileProcessorFactory, settingsProvider,
                new HotFolderTokenHelper(new TokenReplacerFactory()), new HotFolderConfigChecker(), directory, usageStatisticsManager);
        }
    }
}
