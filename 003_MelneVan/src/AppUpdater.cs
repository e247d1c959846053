/*
 * Update window that downloads a zipped install package, unpacks it beside the executable and
 * starts its setup once a PDFCreator printer exists. The constructor reads BRAVETIXVersion.xml
 * next to the executable, fetches the server copy under its Url node and, on success, shows both
 * versions and wires the BackgroundWorker. On Load the worker runs DownLoadFileToLocal, which
 * posts DownFile to the UI thread and cycles the progress bar while IsNeedDownload stays true.
 * DownFile's thread stops configured processes, downloads the package, unzips it on a second
 * thread and waits; CompleteWork then records _IsExecuted and shows the next button.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.IO;

using System.Threading;
using System.Diagnostics;
using System.Runtime.InteropServices;

using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib;

using System.Xml;


namespace MelneVan
{
    public partial class AppUpdater : Form
    {
        /// <summary>
        /// Name attribute of the first child under VersionConfig/Files in the local XML; it is both
        /// the file name on the server and the name the package is saved under locally.
        /// </summary>
        private string newFileName = string.Empty;


        /// <summary>
        /// Version texts from the server and local XML; when no ShowVersion exists, the label shows
        /// these with their last dotted part removed.
        /// </summary>
        private string _strServerVersion;
        private string _strClientVersion;

        private string _strClientShowVersion;
        private string _strServerShowVersion;

        /// <summary>
        /// Server Url value plus newFileName, the address DownFile downloads from.
        /// </summary>
        private string _strServerFileUrl;

        /// <summary>
        /// A file path, not a folder: the executable's folder plus newFileName, where the package
        /// is saved and which UnZip deletes after extracting.
        /// </summary>
        private string _strClientDiskStorageDirectory;

        /// <summary>
        /// The executable's folder plus "\package"; UnZip extracts there and the install buttons
        /// start programs from it.
        /// </summary>
        private string _strUpdatedSystemFilesDirectory;

        /// <summary>
        /// Set by CompleteWork: true when the worker ended without cancellation;
        /// button1_VisibleChanged and AppUpdater_FormClosed branch on it.
        /// </summary>
        private bool _IsExecuted;

        /// <summary>
        /// Process name that killThread stops in addition to _strRunFile, compared ignoring case;
        /// empty disables this match.
        /// </summary>
        private string _strThirdSidePlatform;

        /// <summary>
        /// Process name killThread stops before the package is replaced; empty disables this match.
        /// </summary>
        private string _strRunFile;

        public bool IsUpgrade = false;

        #region 方法内更新ui变量
        /// <summary>
        /// Parameterless delegate used to marshal UI work through Invoke and BeginInvoke.
        /// </summary>
        public delegate void DownZipFileInfo();
        public delegate void FileCopy(string strFromDirectory, string strToDirectory);
        public delegate void FileDispose(string strFileToZip, string strZipedFile);
        #endregion

        #region 判断网络连接正常
        private bool isOk = false;

        /// <summary>
        /// wininet call used by OutLine; it returns false when the machine reports no connection.
        /// </summary>
        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(out int connectionDescription, int reservedValue);
        #endregion

        #region 下载更新变量
        /// <summary>
        /// Shared between the download thread and the worker thread: while true the progress loop
        /// keeps cycling, and DownFile clears it only after extraction has finished.
        /// </summary>
        private bool IsNeedDownload = true;
        /// <summary>
        /// Kept in fields so AppUpdater_FormClosed and the failure paths can abort them; both are
        /// foreground threads, which would otherwise keep the process alive after the window
        /// closes.
        /// </summary>
        Thread DownFileThread;
        Thread unZipThread;

        #endregion

        public AppUpdater()
        {
            InitializeComponent();
            TopLevel = true;

            XmlFileList FileConfigVersionList = null;
            XmlFileList FileServerConfigVersionList = null;

            // Folder of the running executable; every local path in this class is built from it.
            string dir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

            string strLocalServerUpdateXml = string.Format("{0}\\{1}", dir, "BRAVETIXVersion.xml");

            // If the local XML is missing or malformed the constructor stops here, so no worker
            // handlers are attached and the window only shows its designer layout.
            try
            {
                FileConfigVersionList = new XmlFileList(strLocalServerUpdateXml, true);
            }
            catch
            {
                return;
            }

            // A missing Url or Version node throws from GetNodeValue outside any try, which makes
            // the constructor itself fail.
            var strClientDirectory = FileConfigVersionList.GetNodeValue("//Url");
            _strClientVersion = FileConfigVersionList.GetNodeValue("//Version");

            // GetNodeValue throws for a missing node, so if any one of these three nodes is absent
            // all three fall back to empty, including ones already read.
            try
            {
                //  安装PDF打印机用
                _strThirdSidePlatform = FileConfigVersionList.GetNodeValue("//ThirdSidePlatform");

                //  退出客户端程序
                _strRunFile = FileConfigVersionList.GetNodeValue("//RunFile");

                //设置版本、版本号
                _strClientShowVersion = FileConfigVersionList.GetNodeValue("//ShowVersion");
            }
            catch
            {
                _strThirdSidePlatform = "";

                _strRunFile = "";

                _strClientShowVersion = "";
            }

            XmlNodeList nodeLocalListFile = FileConfigVersionList.GetNodeList("VersionConfig/Files");

            // The server copy is expected under the same base URL as the package, so Url must end
            // with a separator.
            string strServerXmlDirectory = strClientDirectory + "BRAVETIXVersion.xml";

            string strServerFileName = string.Empty;

            // Every pass reads Item(0), so newFileName ends as the first entry's Name whatever the
            // count; with no entries it stays empty.
            for (int i = 0; i < nodeLocalListFile.Count; i++)
            {
                newFileName = nodeLocalListFile.Item(0).Attributes["Name"].Value.Trim();
                nodeLocalListFile.Item(0).Attributes["Ver"].Value.Trim();
            }

            _strServerFileUrl = strClientDirectory + newFileName;

            //	强制【Control.CheckForIllegalCrossThreadCalls】属性为false,解决“跨线程不安全访问资源”问题
            Control.CheckForIllegalCrossThreadCalls = false;


            bool bConnect = false;
            WebResponse sr = null;

            // A failure to reach, read or parse the server XML, or a missing Version or
            // ShowVersion node there, leaves bConnect false and takes the else branch below.
            try
            {
                WebRequest wr = WebRequest.Create(strServerXmlDirectory);
                // 5000 ms before GetResponse throws.
                wr.Timeout = 5000;
                sr = wr.GetResponse();
                bConnect = (sr == null) ? false : true;

                string strRemoteServerContent = "";
                if (bConnect)
                {
                    Stream stream = sr.GetResponseStream();
                    StreamReader read = new StreamReader(stream);
                    strRemoteServerContent = read.ReadToEnd();
                    stream.Close();
                    read.Close();
                }
                FileServerConfigVersionList = new XmlFileList(strRemoteServerContent, false);
                _strServerVersion = FileServerConfigVersionList.GetNodeValue("//Version");

                //设置版本、版本号
                _strServerShowVersion = FileServerConfigVersionList.GetNodeValue("//ShowVersion");
            }
            catch
            {
                bConnect = false;
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
            }

            #region 更新
            if (bConnect)
            {
                _strClientDiskStorageDirectory = dir + "\\" + newFileName;
                _strUpdatedSystemFilesDirectory = dir + "\\package";

                //如果有显示用的版本就显示该版本
                if (_strClientShowVersion.ToString() == "")
                {
                    //排除最后一位
                    int firstIndexClient = _strClientVersion.LastIndexOf(".");
                    int firstIndexServer = _strServerVersion.LastIndexOf(".");
                    string ClientShowVersion = _strClientVersion.Substring(0, firstIndexClient);
                    string ServerShowVersion = _strServerVersion.Substring(0, firstIndexServer);

                    label1.Text = string.Format("当前客户端版本：{0}，服务器版本：{1}",
                                                ClientShowVersion,
                                                ServerShowVersion);

                }
                else
                {
                    label1.Text = string.Format("当前客户端版本：{0}，服务器版本：{1}",
                                                _strClientShowVersion,
                                                _strServerShowVersion);
                }

                button1.Visible = false;

                // The worker reports 1 to 119, so a maximum of 120 keeps every value in range.
                progressBar1.Maximum = 120;
                #region 线程回调设置
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = true;
                // Handlers are only attached on this path; when the server was unreachable,
                // RunWorkerAsync in AppUpdater_Load starts a worker with no DoWork handler, so
                // nothing runs.
                worker.DoWork += new DoWorkEventHandler(DoWork);
                worker.ProgressChanged += new ProgressChangedEventHandler(ProgessChanged);
                //当结束操作的时候使用
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(CompleteWork);
                #endregion
            }
            else
            {
                // Without a server the configured programs are still stopped and button1 stays
                // visible, relabelled; its click still goes through button1_Click.
                killThread();
                button1.Text = "退出";
            }
            #endregion
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Starts the download chain once the window has loaded; see DoWork.
        /// </summary>
        private void AppUpdater_Load(object sender, EventArgs e)
        {
            worker.RunWorkerAsync();

        }
        #region 安装
        /// <summary>
        /// Cancels the worker first. With the PDFCreator printer registered it starts
        /// package\setup.exe and kills this process; otherwise it launches the printer installer
        /// from package and swaps in btnNext so the user can check again. Any failure closes the
        /// window.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {

            try
            {
                worker.CancelAsync();

                string dir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                CheckPDF p = new CheckPDF();
                if (p.ExistsRegedit())
                {
                    ProcessStartInfo p1 = new ProcessStartInfo();
                    p1.FileName = dir + "\\package\\setup.exe";
                    p1.WindowStyle = ProcessWindowStyle.Normal;
                    Process.Start(p1);

                    // The process ends here, while setup.exe keeps running as its own process.
                    Process.GetCurrentProcess().Kill();
                    this.Close();
                }
                else
                {
                    string filedirectory = dir + "\\package\\PDFCreator.exe";
                    System.Diagnostics.Process.Start(filedirectory);
                    button1.Visible = false;
                    btnNext.Visible = true;
                }
            }
            catch
            {
                this.Close();
            }
        }
        #endregion
        //过渡界面
        #region 热升级app
        private void btnNext_Click(object sender, EventArgs e)
        {
            // Re-checks the registry after the printer installer was launched: once the printer
            // exists button1 returns, otherwise the installer is started again and btnNext stays
            // visible.
            try
            {
                worker.CancelAsync();

                string dir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                CheckPDF p = new CheckPDF();
                if (p.ExistsRegedit())
                {
                    button1.Visible = true;
                    btnNext.Visible = false;
                }
                else
                {
                    string filedirectory = dir + "\\package\\PDFCreator.exe";
                    System.Diagnostics.Process.Start(filedirectory);
                    btnNext.Visible = true;
                }
            }
            catch
            {
                this.Close();
            }
        }
        #endregion



        /// <summary>
        /// Closing before the work finished cancels the worker and aborts the download and unzip
        /// threads; as foreground threads they would otherwise keep the process running.
        /// </summary>
        private void AppUpdater_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                worker.CancelAsync();
                if (!_IsExecuted)
                {
                    worker.CancelAsync();
                    worker.Dispose();
                    if (DownFileThread != null)
                    {
                        DownFileThread.Abort();
                    }

                    if (unZipThread != null)
                    {
                        unZipThread.Abort();
                    }

                }
                else
                {
                    if (label1.Text == "客户端更新失败.此原因可能与本机网络连接或路径有关..")
                    {
                        return;
                    }
                }
            }
            catch { }
        }

        //backgroundWorker1类的DoWork方法捕获DoWork事件，其事件方法的第一个形参为触发该事件的对象，第二个形参包含了DoWork事件数据。
        public void DoWork(object sender, DoWorkEventArgs e)
        {

            // Runs on the worker thread; DownLoadFileToLocal always returns -1, so completion is
            // read from e.Cancelled rather than from this result.
            e.Result = DownLoadFileToLocal(worker, e);

        }

        public void ProgessChanged(object sender, ProgressChangedEventArgs e)
        {
            // Raised on the UI thread with values 1 to 119 from DownLoadFileToLocal.
            progressBar1.Value = e.ProgressPercentage;

        }

        /// <summary>
        /// _IsExecuted must be set before a button becomes visible, because button1's
        /// VisibleChanged handler reads it to choose the messages.
        /// </summary>
        public void CompleteWork(object sender, RunWorkerCompletedEventArgs e)
        {

            progressBar1.Visible = false;
            if (e.Cancelled)
            {
                _IsExecuted = false;
            }
            else
            {

                _IsExecuted = true;
            }

            CheckPDF c = new CheckPDF();
            // The printer registry check picks the next step: button1 to start setup, or btnNext
            // to install the printer first.
            if (c.ExistsRegedit())
            {
                button1.Visible = true;
            }
            else
            {
                btnNext.Visible = true;
            }
        }
        /// <summary>
        /// Makes up to 100 passes over all running processes, killing each whose name matches
        /// _strRunFile or _strThirdSidePlatform ignoring case, with a 100 ms pause after each kill.
        /// ProcessName has no ".exe", so the configured names must omit it. It stops early only
        /// when the process list comes back empty.
        /// </summary>
        private void killThread()
        {
            //杀死所有此运行文件名的进程
            for (int i = 0; i < 100; i++)
            {
                var processes = Process.GetProcesses();
                if (processes == null)
                {
                    break;
                }
                if (processes.Length == 0)
                {
                    return;
                }
                foreach (var p in processes)
                {
                    // An empty configured name disables that match; the constructor's catch sets
                    // both names to empty when a node is missing.
                    var needClosePro = _strRunFile.ToString().ToLower();
                    if (needClosePro != "")
                    {
                        if (p.ProcessName.ToLower() == needClosePro)
                        {
                            p.Kill();
                            p.Close();
                            Thread.Sleep(100);
                            // continue skips the second name check for a process that was just
                            // killed.
                            continue;
                        }
                    }

                    var needClosePro1 = _strThirdSidePlatform.ToString().ToLower();
                    if (needClosePro1 != "")
                    {
                        if (p.ProcessName.ToLower() == needClosePro1)
                        {
                            p.Kill();
                            p.Close();
                            Thread.Sleep(100);
                        }
                    }


                }
            }


        }

        //检查是否能连接网络，如果不能抛出错误信息
        #region  检查是否能连接网络，如果不能抛出错误信息
        private void OutLine()
        {
            int connectionDescription = 0;//用来存放网络类型
            // When wininet reports no connection, a message box is shown on the desktop and the
            // whole process is killed, ending every thread including a download in progress.
            if (!InternetGetConnectedState(out connectionDescription, 0))
            {
                System.Windows.Forms.MessageBox.Show("无法连接到服务器,请检查您的网络或联系管理员.", "连接失败",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand,
                    System.Windows.Forms.MessageBoxDefaultButton.Button1,
                    System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                Process.GetCurrentProcess().Kill();
            }
        }
        #endregion

        #region
        /// <summary>
        /// Runs on the worker thread. It starts the download through the UI thread, then steps i
        /// from 1 to 119, reporting each step. While IsNeedDownload is true each step also waits
        /// 500 ms and i wraps from 119 back to 1, so the bar cycles until extraction ends; after
        /// that the remaining steps take 15 ms each and the loop finishes. A cancel request ends it
        /// with e.Cancel set.
        /// </summary>
        private int DownLoadFileToLocal(object sender, DoWorkEventArgs e)
        {
            IsNeedDownload = true;

            OutLine();

            // BeginInvoke returns at once, so the loop below starts while the UI thread creates
            // the download thread.
            this.BeginInvoke(new DownZipFileInfo(DownFile));

            for (int i = 1; i < 120; i++)
            {
                OutLine();
                if (IsNeedDownload)
                {
                    OutLine();
                    Thread.Sleep(500);
                    if (i == 119)
                    {
                        // i becomes 1 and the loop's increment makes the next step 2, so the bar
                        // restarts near the start.
                        i = 1;
                    }
                }

                // A CancelAsync from the buttons, the close handler or a failed download or
                // extraction is seen here and marks the run cancelled.
                if (worker.CancellationPending)
                {
                    OutLine();
                    e.Cancel = true; break;
                }
                else
                {
                    OutLine();
                    worker.ReportProgress(i);
                    Thread.Sleep(15);
                }
            }
            return -1;
        }

        /// <summary>
        /// 下载文件服务器路径的文件到要指定的路径
        /// </summary>
        private void DownFile()
        {
            // The download runs on its own foreground thread; label updates go back through Invoke
            // to the UI thread, which must keep pumping messages for these calls to return.
            DownFileThread = new Thread(() =>
            {
                WebClient client = new WebClient();
                try
                {
                    OutLine();
                    // Stops the configured programs before the package is downloaded and unpacked.
                    killThread();
                    Invoke(new DownZipFileInfo(() => lblDownZipMsg.Text = "正在从服务器下载最新版本的客户端系统..."));
                    client.DownloadFile(_strServerFileUrl, _strClientDiskStorageDirectory);
                    Invoke(new DownZipFileInfo(() => lblDownZipMsg.Text = "正在解压客户端软件..."));
                    // UnZip starts another thread and returns, so Join is what makes this thread
                    // wait until extraction ends.
                    UnZip(_strClientDiskStorageDirectory, _strUpdatedSystemFilesDirectory);
                    unZipThread.Join();
                    // Only reached after a full download and extraction; this lets the worker loop
                    // run out.
                    IsNeedDownload = false;
                }
                catch
                {
                    // On any failure the worker is told to cancel, which gives CompleteWork
                    // e.Cancelled; IsNeedDownload stays true.
                    worker.CancelAsync();
                    worker.Dispose();
                    if (DownFileThread != null)
                    {
                        DownFileThread.Abort();
                    }

                    if (unZipThread != null)
                    {
                        unZipThread.Abort();
                    }
                }
                finally
                {
                    // The WebClient is disposed whether the download succeeded or failed.
                    client.Dispose();
                }
            });
            DownFileThread.Name = "DownFile";
            DownFileThread.IsBackground = false;
            DownFileThread.Start();
        }

        /// <summary>
        /// 解压客户端压缩文件
        /// </summary>
        public void UnZip(string strZipFilePath, string strOutputFolder)
        {
            // Extraction runs on a foreground thread stored in unZipThread, so DownFile can Join
            // it and the close handler can abort it.
            unZipThread = new Thread(() =>
            {

                // A missing package file cancels the worker and aborts both threads, ending
                // extraction.
                if (!File.Exists(strZipFilePath))
                {
                    worker.CancelAsync();
                    worker.Dispose();
                    if (DownFileThread != null)
                    {
                        DownFileThread.Abort();
                    }

                    if (unZipThread != null)
                    {
                        unZipThread.Abort();
                    }
                    return;
                }
                FileInfo fileInfo = new FileInfo(strZipFilePath);

                // ZipInputStream reads entries in archive order; the using block closes the
                // package file before it is deleted below.
                using (var unzip = new ZipInputStream(fileInfo.OpenRead()))
                {
                    if (!Directory.Exists(strOutputFolder))
                    {
                        Directory.CreateDirectory(strOutputFolder);
                    }
                    ZipEntry zEntry = null;

                    while ((zEntry = unzip.GetNextEntry()) != null)
                    {
                        int bufferLength = 2048;

                        byte[] buffer = new byte[2048];

                        // Entries whose resolved path falls outside the output folder, such as
                        // "..\x.dll", are skipped.
                        if (!IsInsideFolder(strOutputFolder, strOutputFolder + "\\" + zEntry.Name))
                        {
                            continue;
                        }

                        // Parent folders are created from every part but the last: "bin/lib/a.dll"
                        // creates output\bin\lib, and a name with no separator needs none.
                        string[] directoryNames = zEntry.Name.Split('/', '\\');
                        if (directoryNames.Length > 1)
                        {
                            StringBuilder sb = new StringBuilder(strOutputFolder);
                            for (int j = 0; j < directoryNames.Length - 1; )
                            {
                                sb.Append("\\"); sb.Append(directoryNames[j++]);
                            }
                            Directory.CreateDirectory(sb.ToString());
                        }

                        String entryFilePath = strOutputFolder + "\\" + zEntry.Name;

                        // Directory entries are only created; every other entry is written as a
                        // file.
                        if (zEntry.IsDirectory)
                        {
                            Directory.CreateDirectory(entryFilePath);
                        }

                        else
                        {
                            if (File.Exists(entryFilePath))
                            {
                                // Clears attributes such as read-only so FileMode.Create can
                                // overwrite an earlier copy.
                                File.SetAttributes(entryFilePath, FileAttributes.Normal);
                            }

                            try
                            {
                                using (FileStream fileStream = new FileStream(entryFilePath, FileMode.Create))
                                {
                                    // Copies in chunks of up to 2048 bytes; Read returns 0 at the
                                    // end of the current entry, which ends the loop.
                                    while (true)
                                    {
                                        bufferLength = unzip.Read(buffer, 0, buffer.Length);
                                        if (bufferLength > 0)
                                        {
                                            fileStream.Write(buffer, 0, bufferLength);
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                    fileStream.Flush();
                                    fileStream.Close();
                                }
                            }
                            catch
                            {
                                // A write failure cancels the worker, but extraction carries on
                                // with the next entry.
                                worker.CancelAsync();
                            }
                        }
                    }
                }
                // Deletes the package named by the field, which DownFile also passes in as
                // strZipFilePath.
                if (File.Exists(_strClientDiskStorageDirectory))
                {
                    File.Delete(_strClientDiskStorageDirectory);
                }
            });
            unZipThread.Name = "UnZip";
            unZipThread.IsBackground =false;
            unZipThread.Start();
        }

        /// <summary>
        /// Resolves both paths to full form, trims trailing separators and compares ignoring case.
        /// The path counts as inside when it equals the folder or starts with the folder plus a
        /// separator, so for "C:\pkg" the path "C:\pkg\a.dll" passes while "C:\pkg2\a.dll" and
        /// "C:\pkg\..\a.dll" fail. Any exception from an invalid path counts as outside.
        /// </summary>
        private static bool IsInsideFolder(string strFolder, string strPath)
        {
            try
            {
                string root = Path.GetFullPath(strFolder).TrimEnd('\\', '/');
                string full = Path.GetFullPath(strPath).TrimEnd('\\', '/');
                return full.Equals(root, StringComparison.OrdinalIgnoreCase)
                    || full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 复制目录和文件
        /// </summary>
        /// <param name="varFromDirectory">源目录</param>
        /// <param name="varToDirectory">目标目录</param>
        public void CopyFiles(string varFromDirectory, string varToDirectory)
        {
            DirectoryInfo di = Directory.CreateDirectory(varToDirectory);

            if (!Directory.Exists(varFromDirectory))
            {
                return;
            }

            string[] directories = Directory.GetDirectories(varFromDirectory);


            if (directories.Length > 0)
            {
                foreach (string d in directories)
                {
                    // Substring from the last backslash keeps that backslash, so "C:\src\sub"
                    // copies into the target plus "\sub".
                    CopyFiles(d, varToDirectory + d.Substring(d.LastIndexOf("\\")));
                }
            }

            string[] files = Directory.GetFiles(varFromDirectory);
            if (files.Length > 0)
            {
                foreach (string s in files)
                {
                    try
                    {
                        if (File.Exists(varToDirectory + s.Substring(s.LastIndexOf("\\"))))
                        {
                            File.Delete(varToDirectory + s.Substring(s.LastIndexOf("\\")));
                        }
                        File.Copy(s, varToDirectory + s.Substring(s.LastIndexOf("\\")), true);
                    }
                    catch { }

                }
            }
        }
        #region 拷贝目录及其下的文件
        /// <summary>
        /// 拷贝目录及其下的文件
        /// </summary>
        /// <param name="olddirectory">原目录，包括路径</param>
        /// <param name="newdirectory">新目录，包括路径</param>
        public bool CopyDirectoryAndFiles(string olddirectory, string newdirectory)
        {
            bool isSuccess = false;
            try
            {
                DirectoryInfo newDi = new DirectoryInfo(newdirectory);
                //文件保存目录路径
                if (!newDi.Exists)
                {
                    Directory.CreateDirectory(newdirectory);
                }

                CopyAll(olddirectory, newdirectory, "");

                isSuccess = true;
            }
            catch
            {

            }
            return isSuccess;
        }

        /// <summary>
        /// dir is empty on the top call and the current source folder on recursive calls. Target
        /// folders come from replacing olddirectory with newdirectory in that path: old "C:\a", new
        /// "D:\b" and dir "C:\a\x\y" give "D:\b\x\y".
        /// </summary>
        protected void CopyAll(string olddirectory, string newdirectory, string dir)
        {
            //将传过来的目录字符串定义成相对应的类
            DirectoryInfo d = new DirectoryInfo(dir.Length > 0 ? dir : olddirectory);
            FileInfo[] fis = d.GetFiles();
            foreach (FileInfo fi in fis)
            {
                try
                {
                    // File.Copy here does not overwrite, so an existing target throws and the
                    // catch deletes it and copies again; a second failure is rethrown up to
                    // CopyDirectoryAndFiles.
                    File.Copy(fi.FullName, string.Format("{0}\\{1}",
                                      (dir.Length > 0 ? dir.Replace(olddirectory, newdirectory) : newdirectory),
                                      fi.Name));
                }
                catch
                {
                    try
                    {
                        File.Delete(string.Format("{0}\\{1}",
                                     (dir.Length > 0 ? dir.Replace(olddirectory, newdirectory) : newdirectory),
                                     fi.Name));
                        File.Copy(fi.FullName, string.Format("{0}\\{1}",
                                  (dir.Length > 0 ? dir.Replace(olddirectory, newdirectory) : newdirectory),
                                  fi.Name));
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
            if (d.GetDirectories().Length > 0)
            {
                // Each subfolder's target is created before recursing, since File.Copy needs the
                // folder to exist.
                for (int i = 0; i < d.GetDirectories().Length; i++)
                {
                    string strDirectoryName = string.Format("{0}\\{1}",
                                      (dir.Length > 0 ? dir.Replace(olddirectory, newdirectory) : newdirectory),
                                      d.GetDirectories()[i].Name);
                    if (!Directory.Exists(strDirectoryName))
                    {
                        Directory.CreateDirectory(strDirectoryName);
                    }
                    CopyAll(olddirectory, newdirectory, d.GetDirectories()[i].FullName);

                }
            }
        }
        #endregion


        #region 拷贝文件
        /// <summary>
        /// 拷贝文件
        /// </summary>
        /// <param name="oldFilePath">原文件的全名，包路径和扩展名</param>
        /// <param name="newFilePath">新文件的全名，包路径和扩展名</param>
        public bool CopyFile(string oldFilePath, string newFilePath)
        {
            // Copies without overwrite; any failure, including an existing target, throws instead
            // of returning false, so a returned value is always true.
            bool isSuccess = false;
            File.Copy(oldFilePath, newFilePath);
            isSuccess = true;
            return isSuccess;
        }
        #endregion
        #region 删除目录
        /// <summary>
        /// 删除目录
        /// </summary>
        /// <param name="directory">目录</param>
        public bool DelteDirectory(string directory)
        {
            // Removes the folder's contents but keeps the folder itself; the result is true only
            // when nothing remains, which failed file deletions can prevent since they are
            // ignored.
            bool isSuccess = false;
            DeleteDirectoryAndFiles(directory);
            isSuccess = Directory.GetFileSystemEntries(directory).Length == 0;
            return isSuccess;
        }

        //删除path目录和目录下的文件、目录
        protected void DeleteDirectoryAndFiles(string path)
        {
            // Depth first: files go first, then each subfolder is emptied and removed only if it
            // is then empty.
            DirectoryInfo d = new DirectoryInfo(path);

            if (d.GetFiles().Length > 0)
            {
                DeleteFiles(path);
            }

            DirectoryInfo[] dis = d.GetDirectories();
            if (dis.Length > 0)
            {
                foreach (DirectoryInfo di in dis)
                {
                    DeleteDirectoryAndFiles(di.FullName);
                    if (di.GetFiles().Length < 1 && di.GetDirectories().Length < 1)
                    {
                        di.Delete();
                    }
                }
            }
        }

        //删除path目录下的所有文件
        //DeleteDirectoryAndFiles引用的方法
        protected void DeleteFiles(string path)
        {
            // Deletes the files directly in path; any that cannot be deleted stay without an
            // error.
            DirectoryInfo d = new DirectoryInfo(path);
            FileInfo[] fis = d.GetFiles();

            foreach (FileInfo fi in fis)
            {
                try
                {
                    fi.Delete();
                }
                catch
                {
                }
            }
        }
        #endregion

        /// <summary>
        /// Fires when CompleteWork or the click handlers change button1's visibility; the messages
        /// shown follow _IsExecuted.
        /// </summary>
        private void button1_VisibleChanged(object sender, EventArgs e)
        {
            // 窗体显示前（构造函数中隐藏按钮时）不改提示
            if (!IsHandleCreated)
            {
                return;
            }
            if (_IsExecuted)
            {
                lblDownZipMsg.Text = "点确定启动升级安装程序...";
                label1.Text = "升级安装包下载完成，开始安装前请退出正在运行的CAD程序...";
            }
            else
            {
                lblDownZipMsg.Text = "";
                label1.Text = "客户端更新失败.此原因可能与本机网络连接或路径有关..";
            }
        }
        #endregion

    }
}
