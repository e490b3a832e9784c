using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SharpCompress.Archives.Zip;
using SharpCompress.Common;
using SydaVan.Engine.Dps.Params;
using SydaVan.Winforms.Designer.UpdateControls;
using Xunit;

namespace SydaVan.Tests
{
    /// <summary>
    /// The resource-updates control lists a manifest and installs updates. Manifest tables, columns and file
    /// names are hidden strings, so the manifest uses the placeholders the string-table stand-in yields. The
    /// Product setter accepts no name under placeholders, so the settings it would load are set on the control's
    /// fields, and the List Updates and Update handlers are called as their buttons would.
    /// </summary>
    public class UpdaterTests : IDisposable
    {
        const string PafTable = "s127728", XslTable = "s127660", FileColumn = "s127958", SizeColumn = "s127557";
        const string TypeColumn = "s127922", CheckColumn = "s127939", ResultColumn = "s127545";
        const string LocalManifest = "s130182", LocalMarker = "s130080", HistoryFile = "s70743";

        readonly string root = Path.Combine(Path.GetTempPath(), "updater-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            try { Directory.Delete(root, true); } catch (IOException) { }
        }

        static string Manifest(params string[] tableAndFile)
        {
            var xml = new StringBuilder("<Updates>");
            for (int i = 0; i < tableAndFile.Length; i += 2)
                xml.Append($"<{tableAndFile[i]}><{FileColumn}>{tableAndFile[i + 1]}</{FileColumn}><{SizeColumn}>100</{SizeColumn}></{tableAndFile[i]}>");
            return xml.Append("</Updates>").ToString();
        }

        static byte[] Zip(string entry, string text)
        {
            using (var archive = ZipArchive.Create())
            using (var output = new MemoryStream())
            {
                archive.AddEntry(entry, new MemoryStream(Encoding.UTF8.GetBytes(text)), true);
                archive.SaveTo(output, CompressionType.Deflate);
                return output.ToArray();
            }
        }

        string Folder(string name)
        {
            string path = Path.Combine(root, name);
            Directory.CreateDirectory(path);
            return path;
        }

        static void Set(UcDpsUpdater updater, string field, object value) =>
            typeof(UcDpsUpdater).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(updater, value);

        static void Call(UcDpsUpdater updater, string method, params object[] args) =>
            typeof(UcDpsUpdater).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null,
                args.Select(a => a.GetType()).ToArray(), null).Invoke(updater, args);

        /// <summary>Runs the steps on a UI thread of their own with the control hosted in a shown form.</summary>
        static void OnUiThread(Action<UcDpsUpdater, DataGridView> steps)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try
                {
                    using (var form = new Form())
                    {
                        var updater = new UcDpsUpdater { Dock = DockStyle.Fill };
                        form.Controls.Add(updater);
                        form.Show();
                        steps(updater, updater.Controls.OfType<DataGridView>().Single());
                    }
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
                throw new Exception("UI thread failed", failure);
        }

        /// <summary>
        /// Starts the checked rows as the Update button does and runs the downloaders' progress and completion
        /// callbacks on this thread until they are done. (Mono delivers WinForms posts to the first thread that
        /// made a WinForms context, which in a test run need not be this one.)
        /// </summary>
        static void Update(UcDpsUpdater updater)
        {
            var callbacks = new QueueContext();
            SynchronizationContext.SetSynchronizationContext(callbacks);
            Call(updater, "OnRefreshClick", updater, EventArgs.Empty);
            var deadline = DateTime.Now.AddSeconds(60);
            while (updater.UpdateInProgress() && DateTime.Now < deadline)
            {
                callbacks.RunPending();
                Application.DoEvents();
                Thread.Sleep(10);
            }
            callbacks.RunPending();
            Assert.False(updater.UpdateInProgress());
        }

        sealed class QueueContext : SynchronizationContext
        {
            readonly ConcurrentQueue<Tuple<SendOrPostCallback, object>> pending = new ConcurrentQueue<Tuple<SendOrPostCallback, object>>();

            public override void Post(SendOrPostCallback d, object state) => pending.Enqueue(Tuple.Create(d, state));

            public void RunPending()
            {
                Tuple<SendOrPostCallback, object> callback;
                while (pending.TryDequeue(out callback))
                    callback.Item1(callback.Item2);
            }
        }

        /// <summary>Serves the files on a loopback HTTP server, with 404 for any other path, until it is stopped.</summary>
        static HttpListener Serve(Dictionary<string, byte[]> files, out int port)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new HttpListener();
            server.Prefixes.Add($"http://127.0.0.1:{port}/");
            server.Start();
            new Thread(() =>
            {
                while (server.IsListening)
                {
                    HttpListenerContext context;
                    try { context = server.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                    byte[] body;
                    context.Response.StatusCode = files.TryGetValue(context.Request.Url.AbsolutePath, out body) ? 200 : 404;
                    body = body ?? new byte[0];
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return server;
        }

        /// <summary>Lists the manifest /Resources/cysalinAutoUpdates.xml of the loopback server as version 7 does.</summary>
        void ListFromServer(UcDpsUpdater updater, int port)
        {
            updater.UpdateLocation = $"http://127.0.0.1:{port}/Resources/";
            updater.UpdateFile = "cysalinAutoUpdates.xml";
            updater.ExeVersion = "7";
            Set(updater, "settings", new DpsSystemSettings());
            Set(updater, "updateSource", UpdateSource.Live);
            Set(updater, "pafPath", Folder("paf"));
            Set(updater, "mainFolderName", Folder("xsl"));
            Set(updater, "downloadFolder", Folder("downloads") + Path.DirectorySeparatorChar);
            Set(updater, "BasePath", Folder("history"));
            Call(updater, "OnUpdateLoad", updater, EventArgs.Empty);
        }

        [Fact]
        public void LocalFolderUpdatesAreListedAndInstalled()
        {
            // The downloader moves or deletes what it installs, so it works on a copy of the update folder.
            string source = Folder("source"), paf = Folder("paf"), xsl = Folder("xsl"), history = Folder("history"), downloads = Folder("downloads");
            File.WriteAllText(Path.Combine(source, LocalMarker), "");
            File.WriteAllText(Path.Combine(source, LocalManifest), Manifest(PafTable, "paf.zip", XslTable, "report.exe", XslTable, "old.zip"));
            File.WriteAllBytes(Path.Combine(source, "paf.zip"), Zip("paf.dat", "new paf"));
            File.WriteAllText(Path.Combine(source, "report.exe"), "program");
            File.WriteAllText(Path.Combine(history, HistoryFile), Guid.NewGuid() + "|" + Path.Combine(xsl, "old.zip") + "|100");

            OnUiThread((updater, grid) =>
            {
                Set(updater, "settings", new DpsSystemSettings { ResourceUpdatesPath = source, ResourceUpdates = ResourceUpdateSource.Local });
                Set(updater, "updateSource", UpdateSource.Local);
                Set(updater, "pafPath", paf);
                Set(updater, "mainFolderName", xsl);
                Set(updater, "downloadFolder", downloads);
                Set(updater, "BasePath", history);
                Call(updater, "LoadDownloaded");
                Call(updater, "OnUpdateLoad", updater, EventArgs.Empty);

                var rows = grid.Rows.Cast<DataGridViewRow>().ToDictionary(r => (string)r.Cells[FileColumn].Value);
                Assert.Equal(new[] { "old.zip", "paf.zip", "report.exe" }, rows.Keys.OrderBy(k => k));
                Assert.Equal(false, rows["old.zip"].Cells[CheckColumn].Value);
                Assert.Equal(true, rows["paf.zip"].Cells[CheckColumn].Value);

                // The type cell holds the table's hidden type name; the real names are the DownloadFileType names.
                rows["paf.zip"].Cells[TypeColumn].Value = "Paf";
                rows["report.exe"].Cells[TypeColumn].Value = "Xsl";
                rows["old.zip"].Cells[TypeColumn].Value = "Xsl";
                Update(updater);
            });

            Assert.Equal("new paf", File.ReadAllText(Path.Combine(paf, "paf.dat")));
            Assert.False(File.Exists(Path.Combine(source, "paf.zip")));
            Assert.Equal("program", File.ReadAllText(Path.Combine(xsl, "report.exe")));
            Assert.False(File.Exists(Path.Combine(source, "report.exe")));
        }

        [Fact]
        public void LoopbackServerUpdatesAreListedDownloadedAndInstalled()
        {
            string paf = Folder("paf"), xsl = Folder("xsl"), downloads = Folder("downloads");
            var files = new Dictionary<string, byte[]>
            {
                // A beta update (release column s127899) and one for versions up to 6 (column s127876; this is 7) are not listed.
                ["/Resources/cysalinAutoUpdates.xml"] = Encoding.UTF8.GetBytes(Manifest(PafTable, "paf.zip", XslTable, "setup.msi").Replace("</Updates>",
                    $"<{PafTable}><{FileColumn}>beta.zip</{FileColumn}><{SizeColumn}>100</{SizeColumn}><s127899>s129524</s127899></{PafTable}><{PafTable}><{FileColumn}>old.zip</{FileColumn}><{SizeColumn}>100</{SizeColumn}><s127876>6</s127876></{PafTable}></Updates>")),
                ["/Resources/paf.zip"] = Zip("paf.dat", "new paf"),
                ["/Resources/setup.msi"] = Encoding.UTF8.GetBytes("installer"),
            };
            var server = Serve(files, out int port);
            try
            {
                OnUiThread((updater, grid) =>
                {
                    ListFromServer(updater, port);

                    var rows = grid.Rows.Cast<DataGridViewRow>().ToDictionary(r => (string)r.Cells[FileColumn].Value);
                    Assert.Equal(new[] { "paf.zip", "setup.msi" }, rows.Keys.OrderBy(k => k));
                    rows["paf.zip"].Cells[TypeColumn].Value = "Paf";
                    rows["setup.msi"].Cells[TypeColumn].Value = "Xsl";
                    Update(updater);
                });
            }
            finally
            {
                server.Stop();
            }

            // An archive is unpacked into the target folder and its download removed; an installer is moved there.
            Assert.Equal("new paf", File.ReadAllText(Path.Combine(paf, "paf.dat")));
            Assert.Equal("installer", File.ReadAllText(Path.Combine(xsl, "setup.msi")));
            Assert.Empty(Directory.GetFiles(downloads));
        }

        [Fact]
        public void LoopbackDownloadThatTheServerRefusesIsNotInstalled()
        {
            // The manifest lists setup.msi, which the server answers with 404.
            var server = Serve(new Dictionary<string, byte[]> { ["/Resources/cysalinAutoUpdates.xml"] = Encoding.UTF8.GetBytes(Manifest(XslTable, "setup.msi")) }, out int port);
            try
            {
                OnUiThread((updater, grid) =>
                {
                    ListFromServer(updater, port);
                    grid.Rows[0].Cells[TypeColumn].Value = "Xsl";
                    Update(updater);
                    Assert.Contains("404", (string)grid.Rows[0].Cells[ResultColumn].Value);
                });
            }
            finally
            {
                server.Stop();
            }

            Assert.False(File.Exists(Path.Combine(Folder("xsl"), "setup.msi")));
        }
    }
}
