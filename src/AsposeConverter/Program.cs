/*
 * Runs one conversion job from a base64 protobuf ConvertOption, passed either on the command line
 * or in a task file. Main copies the inputs and paths into the shared StatusFile, sets the Aspose
 * licenses and dispatches on the requested operation. A second thread meanwhile polls the result
 * INI file for a quit flag. Errors go to the log and to the result file. The task file and the
 * temporary folder are then deleted, and the process exits with -1 on an error, 0 otherwise, or 1
 * on a manual quit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;

namespace AsposeConverter
{
    class Program
    {
        /// <summary>
        /// Checks the result file every 100 ms. A nonzero Control/quit value ends the whole process
        /// with exit code 1, and bQuit set by Main lets the loop end quietly.
        /// </summary>
        private static void MonitorQuitEvent()
        {
            while(true)
            {
                // ReadConfig returns 0 while the result file or key is absent, so no quit request
                // is seen until a nonzero value is written there.
                int quit = Ini.IniHelper.ReadConfig<int>(sf.m_option.ResultFile, "Control", "quit");
                if (quit != 0)
                {
                    sf.WriteLogFile("AsposeConverter Manual Exit");
                    Environment.Exit(1);
                }
                else if (bQuit)
                {
                    break;
                }
                Thread.Sleep(100);
            }
        }
        /// <summary>
        /// Shared by Main and the monitor thread. It carries the options, paths and log stream to
        /// every converter.
        /// </summary>
        public static StatusFile sf = new StatusFile();
        /// <summary>
        /// Set by Main once the work is finished so the monitor loop breaks at its next check.
        /// </summary>
        public static bool bQuit = false;
        static void Main(string[] args)
        {
            string inputTaskFile = "";
            try
            {
                if (args.Length >= 1)
                {
                    // With two or more arguments the second one is used, otherwise the first. For
                    // example, ["x", "-task=job.txt"] selects "-task=job.txt".
                    string strInputPath = args.Length == 1 ? args[0] : args[1];
                    if (strInputPath.StartsWith("-task="))
                    {
                        // Example: -task="job.txt" loses its prefix, giving "job.txt". Then its
                        // last and first characters are removed, leaving job.txt.
                        strInputPath = strInputPath.Remove(0, "-task=".Length);
                        if (strInputPath.StartsWith("\""))
                        {
                            strInputPath = strInputPath.Remove(strInputPath.Length - 1);
                            strInputPath = strInputPath.Remove(0, 1);
                        }
                        // Remembered so the task file can be deleted after the run.
                        inputTaskFile = strInputPath;
                        // The task file holds the same base64 text that would otherwise be passed
                        // directly as the argument.
                        StreamReader file = new StreamReader(strInputPath);
                        strInputPath = file.ReadToEnd();
                        file.Close();
                    }
                    
                    ConvertOption option;
                    // FromBase64String and ParseFrom throw on bad input. The outer handler then
                    // catches it, and because the log stream is not open yet, the message reaches
                    // only the console.
                    MemoryStream Smem = new MemoryStream(Convert.FromBase64String(strInputPath));
                    //parser 
                    option = ConvertOption.Parser.ParseFrom(Smem);

                    // An option without inputs is rejected here, so the Inputs[0] reads below
                    // always have an element.
                    if (option.Inputs.Count == 0)
                        throw new Exception("输入解析错误，无输入文件");

                    sf.m_option = option;
                    // The first input fills the single-file fields. Each later input is appended
                    // to the three parallel lists, so list index i holds input i+1.
                    sf.m_strInputFilePath = option.Inputs[0].Path;
                    sf.m_strPassword = option.Inputs[0].Password;
                    sf.m_strPages = option.Inputs[0].Pages;
                    for (int i = 1; i < option.Inputs.Count; ++i)
                    {
                        InputFile ifile = option.Inputs[i];
                        sf.m_vtInputPaths.Add(ifile.Path);
                        sf.m_vtPasswords.Add(ifile.Password);
                        sf.m_vtPages.Add(ifile.Pages);
                    }
                    sf.m_strSubFormat = option.DestExtentions;
                    // A leading dot is dropped, so ".docx" becomes "docx". An empty string stays
                    // empty.
                    if (sf.m_strSubFormat.Length > 0 && sf.m_strSubFormat[0] == '.')
                        sf.m_strSubFormat = sf.m_strSubFormat.Substring(1);
                    sf.m_strOutputFilePath = option.OutputPath;
                    sf.m_strTempPath = option.TempFolder;
                    // ToFileTime counts 100-ns ticks, so each run gets its own subfolder under
                    // TempFolder, and cleanup removes only that subfolder.
                    sf.m_strTempPath = Path.Combine(sf.m_strTempPath, Convert.ToString(DateTime.Now.ToFileTime()));
                    sf.m_strLogPath = option.LogPath;
                }
                else
                {
                    Console.WriteLine("需要参数");
                    return;
                }
                // If the log cannot be opened, the error is ignored and WriteLogFile keeps writing
                // to the console only.
                if (sf.m_strLogPath.Length > 0)
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(Path.GetDirectoryName(sf.m_strLogPath));
                        // Create truncates, so a log from an earlier run leaves no tail behind.
                        sf.m_log = new System.IO.FileStream(sf.m_strLogPath, System.IO.FileMode.Create);
                    }
                    catch
                    { }
                }
                sf.WriteLogFile("Monitor Thread Start!");
                // The thread starts after the log is open, so a manual-exit message can reach the
                // log file.
                Thread mtd = new Thread(MonitorQuitEvent);
                mtd.Start();
                try
                {
                    string path = Path.GetDirectoryName(sf.m_strOutputFilePath);
                    // A bare file name has no directory part: it lands in the current folder.
                    if (path.Length > 0 && !Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    sf.WriteLogFile("SetLicense Start!");
                    // All four licenses are set from the same option before dispatch, whichever
                    // operation runs.
                    AsposeLicenseHelper.SetPdfLicense(sf.m_option.Lic);
                    AsposeLicenseHelper.SetWordsLicense(sf.m_option.Lic);
                    AsposeLicenseHelper.SetSlidesLicense(sf.m_option.Lic);
                    AsposeLicenseHelper.SetCellsLicense(sf.m_option.Lic);
                    sf.WriteLogFile("SetLicense End!");

                    // Each case passes the whole StatusFile to a converter, which takes its
                    // inputs, outputs and progress reporting from it. The log lines around each
                    // call bracket the work.
                    switch (sf.m_option.Operation)
                    {
                        // These six operations share one call. The target format comes from
                        // m_strSubFormat and the other options held in sf.
                        case ConvertOption.Types.Operation.PdfToWord:
                        case ConvertOption.Types.Operation.PdfToExcel:
                        case ConvertOption.Types.Operation.PdfToPpt:
                        case ConvertOption.Types.Operation.PdfToPic:
                        case ConvertOption.Types.Operation.PdfToTxt:
                        case ConvertOption.Types.Operation.PdfToHtml:
                            {
                                sf.WriteLogFile("PdfConverter Start!");
                                new PdfConverter().Pdf2Others(sf);
                                sf.WriteLogFile("PdfConverter End!");
                            }
                            break;
                        case ConvertOption.Types.Operation.PdfDecrypt:
                            {
                                sf.WriteLogFile("pdf decrypt Start!");
                                new PdfFunction().PdfDecrpt(sf);
                                sf.WriteLogFile("pdf decrypt End!");
                            }
                            break;
                        case ConvertOption.Types.Operation.PdfEncrypt:
                            {
                                sf.WriteLogFile("pdf encrypt Start!");
                                new PdfFunction().PdfEncrpt(sf);
                                sf.WriteLogFile("pdf encrypt End!");
                            }
                            break;
                        case ConvertOption.Types.Operation.PdfWaterMark:
                            {
                                sf.WriteLogFile("pdf set watermark Start!");
                                new PdfFunction().PdfSetWaterMark(sf);
                                sf.WriteLogFile("pdf set watermark End!");
                            }
                            break;
                        case ConvertOption.Types.Operation.PdfCompress:
                            {
                                sf.WriteLogFile("PdfCompress Start!");
                                new PdfCompress().Compress(sf);
                                sf.WriteLogFile("PdfCompress End!");
                            }
                            break;
                        case ConvertOption.Types.Operation.PdfExtract:
                            {
                                sf.WriteLogFile("PdfExtract Start!");
                                new PdfFunction().PdfExtract(sf);
                                sf.WriteLogFile("PdfExtract End!");
                            }
                            break;
                        case ConvertOption.Types.Operation.PdfExtractPic:
                            {
                                sf.WriteLogFile("pdf img extract Start!");
                                new PdfFunction().PdfImgExtract(sf);
                                sf.WriteLogFile("pdf img extract End!");
                            }
                            break;
                        case ConvertOption.Types.Operation.PdfMerge:
                            {
                                sf.WriteLogFile("MergePdf Start!");
                                new PdfFunction().MergePdf(sf);
                                sf.WriteLogFile("MergePdf End!");
                            }
                            break;
                        case ConvertOption.Types.Operation.PdfSplit:
                            {
                                sf.WriteLogFile("PdfSplit Start!");
                                new PdfFunction().PdfSplit(sf);
                                sf.WriteLogFile("PdfSplit End!");
                            }
                            break;
                        case ConvertOption.Types.Operation.PdfPicMerge:
                            {
                                sf.WriteLogFile("MergePic Start!");
                                new PdfFunction().MergePic(sf);
                                sf.WriteLogFile("MergePic End!");
                            }
                            break;
                        case ConvertOption.Types.Operation.FileToPdf:
                            {
                                sf.WriteLogFile("OfficeConverter Start!");
                                new OfficeConverter().Other2Pdf(sf);
                                sf.WriteLogFile("OfficeConverter End!");
                            }
                            break;
                        // An unknown operation is not thrown. The message is recorded in the
                        // result file, and the run goes on to cleanup and exit code 0.
                        default:
                            {
                                sf.WriteLogFile("请指定目标文件格式！");
                                sf.m_strErrorInfo = "请指定目标文件格式！";
                                sf.WriteStatusFile();
                            }
                            break;
                    }
                    // Once the log is closed, later WriteLogFile calls, including the monitor's,
                    // print only to the console.
                    sf.Dispose();
                    try
                    {
                        // bQuit lets the loop break at its next check. Join waits up to 100 ms
                        // before Abort ends the thread, and any exception from these calls is
                        // ignored.
                        bQuit = true;
                        mtd.Join(100);
                        mtd.Abort();
                    }
                    catch { }
                }
                catch (Exception ex)
                {
                    // The full exception text goes to the log and to the result file's error key.
                    // Percent keeps whatever value the converter last reached.
                    sf.WriteLogFile(ex.ToString());
                    sf.m_strErrorInfo = ex.ToString();
                    sf.WriteStatusFile();
                    sf.WriteLogFile("AsposeConverter Exception Exit");
                    // A failed run leaves no task file or temporary folder behind either.
                    if (System.IO.File.Exists(inputTaskFile))
                        System.IO.File.Delete(inputTaskFile);
                    if (Directory.Exists(sf.m_strTempPath))
                        Directory.Delete(sf.m_strTempPath, true);
                    // Environment.Exit ends the process here, so the outer catch and the code
                    // after it do not run.
                    Environment.Exit(-1);
                }
                // Cleanup on the success path and the unknown-operation path.
                if (System.IO.File.Exists(inputTaskFile))
                {
                    System.IO.File.Delete(inputTaskFile);
                }
                // Removes the per-run temporary folder and everything in it, if a converter
                // created it.
                DirectoryInfo dir = new DirectoryInfo(sf.m_strTempPath);
                if( dir.Exists )
                    dir.Delete(true);
                bQuit = true;
            }
            catch (Exception ex)
            {
                // This handler covers failures before the inner try, such as an unreadable task
                // file or bad base64. Unlike the inner handler, it deletes neither the task file
                // nor the temporary folder.
                sf.WriteLogFile(ex.ToString());
                sf.m_strErrorInfo = ex.ToString();
                sf.WriteStatusFile();
                Environment.Exit(-1) ;
            }
            // Reached after normal completion, including the unknown-operation case.
            Environment.Exit(0);
        }
    }
}
