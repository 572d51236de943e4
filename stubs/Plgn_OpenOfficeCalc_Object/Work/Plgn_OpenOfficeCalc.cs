// Stand-in replacing the sibling spreadsheet plug-in's ODF library for this project.
using System;
using System.Diagnostics;
using System.IO;

namespace Plgn_OpenOfficeCalc_Object.Work
{
    /// <summary>Conversion through the office program.</summary>
    public static class Plgn_OpenOfficeCalc
    {
        const int TimeLimit = 120000;

        /// <summary>Converts the file to the output path's format with the program at swriter_path
        /// (run headless); true when the output file is there.</summary>
        public static bool convert(string path, string output_path, string swriter_path)
        {
            if (!File.Exists(path))
                return false;

            string temp = Path.Combine(Path.GetTempPath(), "odf-convert-" + Guid.NewGuid().ToString("N"));
            string outDir = Path.Combine(temp, "out");
            string format = Path.GetExtension(output_path).TrimStart('.');
            Directory.CreateDirectory(outDir);

            try
            {
                ProcessStartInfo info = new ProcessStartInfo(swriter_path) { UseShellExecute = false };
                info.ArgumentList.Add("--headless");
                info.ArgumentList.Add("-env:UserInstallation=" + new Uri(Path.Combine(temp, "profile")).AbsoluteUri);
                info.ArgumentList.Add("--convert-to");
                info.ArgumentList.Add(format);
                info.ArgumentList.Add("--outdir");
                info.ArgumentList.Add(outDir);
                info.ArgumentList.Add(Path.GetFullPath(path));

                Process process;

                try
                {
                    process = Process.Start(info);
                }
                catch (Exception)
                {
                    return false;
                }

                using (process)
                {
                    if (!process.WaitForExit(TimeLimit))
                    {
                        process.Kill(true);
                        process.WaitForExit();
                        return false;
                    }
                }

                string result = Path.Combine(outDir, Path.GetFileNameWithoutExtension(path) + "." + format);

                if (!File.Exists(result))
                    return false;

                File.Move(result, output_path, true);

                return File.Exists(output_path);
            }
            finally
            {
                Directory.Delete(temp, true);
            }
        }
    }
}
