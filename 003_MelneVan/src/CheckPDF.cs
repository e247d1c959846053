/*
 * Checks the registry for a printer named PDFCreator: true only when its key under the local
 * machine's Printers exists and its Name value reads "PDFCreator". A key without a Name value
 * makes ToString throw.
 */
using Microsoft.Win32;

namespace MelneVan
{
    public class CheckPDF
    {
        //查看注册表是否安装PDF打印机
        public bool ExistsRegedit()
        {
            bool isexits = false;
            RegistryKey LM = Registry.LocalMachine;
            using (RegistryKey key_PDF = LM.OpenSubKey("SYSTEM\\CurrentControlSet\\Control\\Print\\Printers\\PDFCreator"))
            if (key_PDF != null)
            {
                string PrinterName = key_PDF.GetValue("Name").ToString();
                if (PrinterName == "PDFCreator")
                {
                    isexits = true;
                }
            }
            return isexits;
        }
    }
}
