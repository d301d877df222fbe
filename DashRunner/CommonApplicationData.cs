using System;
using System.IO;

namespace DashRunner
{
    /// <summary>
    /// The all-users application data folder of one program, made when missing.
    /// </summary>
    public class CommonApplicationData
    {
        private readonly string applicationDirectory;

        public CommonApplicationData(string companyFolder, string applicationFolder)
        {
            applicationDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), companyFolder, applicationFolder);
            Directory.CreateDirectory(applicationDirectory);
        }

        public override string ToString()
        {
            return applicationDirectory;
        }
    }
}
