// Stand-in for AutoUpdater.NET (not served by the registry here): reads the update feed (an XML
// file with item/version, item/url and item/changelog), compares its version with the running
// program's, reports the result through CheckForUpdateEvent, and downloads and starts the update.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace AutoUpdaterDotNET
{
    public class UpdateInfoEventArgs : EventArgs
    {
        public string CurrentVersion { get; set; }
        public Version InstalledVersion { get; set; }
        public string ChangelogURL { get; set; }
        public string DownloadURL { get; set; }
        public bool IsUpdateAvailable { get; set; }
        public Exception Error { get; set; }
    }

    public delegate void CheckForUpdateEventHandler(UpdateInfoEventArgs args);

    public static class AutoUpdater
    {
        private static readonly HttpClient Http = new HttpClient();

        public static event CheckForUpdateEventHandler CheckForUpdateEvent;

        /// <summary>Checks the feed in the background; the event is raised on the caller's
        /// synchronization context (the UI thread when started from it).</summary>
        public static void Start(string xmlUrl)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            Task.Run(() =>
            {
                var args = new UpdateInfoEventArgs { InstalledVersion = (Assembly.GetEntryAssembly() ?? typeof(AutoUpdater).Assembly).GetName().Version };
                try
                {
                    XElement item = XDocument.Parse(Http.GetStringAsync(xmlUrl).GetAwaiter().GetResult()).Descendants("item").First();
                    args.CurrentVersion = item.Element("version")?.Value.Trim();
                    args.DownloadURL = item.Element("url")?.Value.Trim();
                    args.ChangelogURL = item.Element("changelog")?.Value.Trim();
                    args.IsUpdateAvailable = Version.Parse(args.CurrentVersion) > args.InstalledVersion;
                }
                catch (Exception e)
                {
                    args.Error = e;
                }
                if (context != null) context.Post(_ => CheckForUpdateEvent?.Invoke(args), null);
                else CheckForUpdateEvent?.Invoke(args);
            });
        }

        /// <summary>Downloads the update into the temp folder and starts it. False when there is
        /// nothing to download; a failed download or start throws, for the caller to report.</summary>
        public static bool DownloadUpdate(UpdateInfoEventArgs args)
        {
            if (string.IsNullOrWhiteSpace(args?.DownloadURL)) return false;
            string path = Task.Run(async () =>
            {
                using HttpResponseMessage response = await Http.GetAsync(args.DownloadURL);
                response.EnsureSuccessStatusCode();
                string name = response.Content.Headers.ContentDisposition?.FileName?.Trim('"');
                if (string.IsNullOrEmpty(name)) name = Path.GetFileName(response.RequestMessage.RequestUri.LocalPath);
                string file = Path.Combine(Path.GetTempPath(), string.IsNullOrEmpty(name) ? Path.GetRandomFileName() : name);
                await File.WriteAllBytesAsync(file, await response.Content.ReadAsByteArrayAsync());
                return file;
            }).GetAwaiter().GetResult();
            Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
            return true;
        }
    }
}
