// Stand-in for the document archive client AlneDex.Archive.Client; the archive server is not
// rebuilt. Files are read from the folder that the ArchiveFolder setting names, relative to the
// application's base directory, and owners are not checked.
using System;
using System.Configuration;
using System.IO;

namespace AlneDex.Archive.Client
{
    public class ClientArchive
    {
        public byte[] RetrieveFileData(string fileId, string[] owners, string[] ownerTypes)
        {
            string folder = ConfigurationManager.AppSettings["ArchiveFolder"];
            return File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder, fileId));
        }
    }
}
