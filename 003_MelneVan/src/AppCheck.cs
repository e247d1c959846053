/*
 * Compares a local version XML against the copy of the same file on the update server and counts
 * the files that need downloading. CheckVersionForAppRole reads the server base URL from the local
 * file's Url node and fetches that URL plus the file name over HTTP. It then matches each entry
 * under the server's VersionConfig/Files by Name and Ver against the local entries. The count is 0
 * when everything matches, -1 when the local file is missing, and -99 when the server cannot be
 * reached or any step throws. Dispose and the finalizer share one guarded path that disposes the
 * Component and closes the native handle.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Collections;
using System.IO;
using System.Net;
using System.Xml;
namespace MelneVan
{
    public class AppCheck : IDisposable
    {
        /// <summary>
        /// Set after the first Dispose, so a later call or the finalizer skips the release steps.
        /// </summary>
        private bool g_Disposed;
        private IntPtr handle;
        private Component component = new Component();
        [DllImport("Kernel32", CharSet = CharSet.Auto)]
        private static extern bool CloseHandle(IntPtr handle);

        public string UpdaterUrl { get; set; }  //更新地址

        public AppCheck()
        {
            handle = handle;
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// disposing is true from Dispose and false from the finalizer; the managed Component is
        /// only touched in the first case, while the native handle is closed in both.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.g_Disposed)
            {
                if (disposing)
                {
                    component.Dispose();
                }
                CloseHandle(handle);
                handle = IntPtr.Zero;
            }
            g_Disposed = true;
        }
        ~AppCheck() { this.Dispose(false); }

        /// <summary>
        /// strLocalPath is a folder joined with a backslash, so "C:\app" and "ver.xml" give
        /// "C:\app\ver.xml"; the same file name is also appended to the remote base URL.
        /// </summary>
        public int CheckVersionForAppRole(string strLocalPath, string strXmlFileName)
        {
            int IsLocalVersionNew = 0; //0：版本正确 小于0：失败  大于0:需要重新下载  


            string strLocalServerFilePath
                    = string.Format("{0}\\{1}", strLocalPath, strXmlFileName);
            string strServerNodeValue = string.Empty;

            try
            {
                //判断本地版本配置文件是否存在
                if (!File.Exists(strLocalServerFilePath))
                {
                    //本地版本文件不存在,退出
                    return -1;
                }

                XmlFileList xmlFile = new XmlFileList(strLocalServerFilePath, true);
                // GetNodeValue throws when no Url node exists; the outer catch turns that into
                // -99.
                string strNodeValue = xmlFile.GetNodeValue("//Url");
                strServerNodeValue = strNodeValue + strXmlFileName;

                //访问网络更新站点，得到诸服务器版本配置信息xml
                bool bConnect = false;
                WebResponse sr = null;
                string strRemoteServerContent = "";
                // Any network or read error is caught here and only clears bConnect, so it ends as
                // -99 below rather than escaping.
                try
                {


                    //network access
                    WebRequest wr = WebRequest.Create(strServerNodeValue);
                    // Five seconds, in milliseconds, before GetResponse gives up and throws.
                    wr.Timeout = 5000;
                    sr = wr.GetResponse();
                    bConnect = (sr == null) ? false : true;
                    //读取网络服务器端上面的xml内容
                    if (bConnect)
                    {
                        Stream stream = sr.GetResponseStream();
                        StreamReader read = new StreamReader(stream);
                        strRemoteServerContent = read.ReadToEnd();
                        stream.Close();
                        read.Close();
                    }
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

                if (bConnect)
                {
                    // false means the downloaded string is parsed as XML text rather than opened
                    // as a path.
                    XmlFileList xmlRemoteServerFile = new XmlFileList(strRemoteServerContent, false);

                    // Despite its name, this list comes from the server XML and drives the outer
                    // loop, while nodeRemoteListFile holds the local entries.
                    XmlNodeList nodeLocalListFile = xmlRemoteServerFile.GetNodeList("VersionConfig/Files");

                    XmlNodeList nodeRemoteListFile = xmlFile.GetNodeList("VersionConfig/Files");

                    for (int i = 0; i < nodeLocalListFile.Count; i++)
                    {
                        string[] FileList = new string[3];

                        string strFileName = nodeLocalListFile.Item(i).Attributes["Name"].Value.Trim();
                        string strFileVer = nodeLocalListFile.Item(i).Attributes["Ver"].Value.Trim();

                        // Filled as a flat list of alternating name and version, so
                        // ["a.zip","1.0","b.zip","2.0"] puts each file's version at the index
                        // right after its name.
                        ArrayList arrLocalFiles = new ArrayList();

                        //修改获取本地版本的方式，之前只获取到一个，只能判断是否更新1个文件，【修改】多文件也统一更新
                        for (int j = 0; j < nodeRemoteListFile.Count; j++)
                        {
                            string strRemoteFileName = nodeRemoteListFile.Item(j).Attributes["Name"].Value.Trim();
                            string strRemoteFileVer = nodeRemoteListFile.Item(j).Attributes["Ver"].Value.Trim();

                            arrLocalFiles.Add(strRemoteFileName);
                            arrLocalFiles.Add(strRemoteFileVer);
                        }

                        // IndexOf returns the first equal element; a server entry b.zip with Ver
                        // 2.1 against the list above finds index 2, reads "2.0" at index 3,
                        // differs and adds one.
                        int intIndex = arrLocalFiles.IndexOf(strFileName);

                        // A server file with no local entry of that name also counts as needing
                        // download.
                        if (intIndex == -1)
                        {
                            FileList[0] = strFileName;
                            FileList[1] = strFileVer;
                            IsLocalVersionNew++;
                        }
                        else if (intIndex > -1 && strFileVer != arrLocalFiles[intIndex + 1].ToString())
                        {
                            FileList[0] = strFileName;
                            FileList[1] = strFileVer;
                            IsLocalVersionNew++;
                        }
                    }
                }
                else
                {
                    // An unreachable server returns -99 at once, distinct from -1 for a missing
                    // local file.
                    IsLocalVersionNew = -99;
                    return IsLocalVersionNew;
                }
            }
            catch
            {
                IsLocalVersionNew = -99;
            }


            return IsLocalVersionNew;
        }
    }
}
