/*
 * Shared helpers for the tests. RecordingConversion captures conversion requests, TestFiles
 * creates files with known content, and Poll waits for asynchronous effects.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using taldario.PDFCreator.Core.Controller;
using Xunit;

namespace taldario.PDFCreator.HotFolder.Tests
{
    /// <summary>
    /// Records what the hot folder hands to the conversion.
    /// </summary>
    public class RecordingConversion : IFileConversionHelper
    {
        /// <summary>
        /// A concurrent queue lets calls from threads other than the test's add entries while the
        /// test thread reads them.
        /// </summary>
        public ConcurrentQueue<(string File, AppStartParameters Parameters)> Converted { get; } = new ConcurrentQueue<(string, AppStartParameters)>();

        public void HandleFileList(IList<string> files, AppStartParameters appStartParameters)
        {
            // Every file in one call is paired with the same parameters object.
            foreach (var file in files)
                Converted.Enqueue((file, appStartParameters));
        }
    }

    public static class TestFiles
    {
        /// <summary>
        /// Writes a file below root, creating its folders; the content is the relative path.
        /// </summary>
        public static string Create(string root, string relativePath)
        {
            var path = Path.Combine(root, relativePath);
            // Any missing parent folders are created first, so nested paths such as "a/b/x.pdf"
            // work in one call.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, relativePath);
            return path;
        }
    }

    public static class Poll
    {
        public static void Until(Func<bool> condition)
        {
            // A five-second deadline with 50 ms sleeps allows about 100 checks.
            var deadline = DateTime.UtcNow.AddSeconds(5);
            while (!condition() && DateTime.UtcNow < deadline)
                Thread.Sleep(50);
            // The condition is checked again after the loop, so a timeout fails the test with an
            // assertion.
            Assert.True(condition());
        }
    }
}
