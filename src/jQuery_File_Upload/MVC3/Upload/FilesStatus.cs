using System;
using System.IO;

namespace jQuery_File_Upload.MVC3.Upload
{
    /// <summary>
    /// One stored file as the upload widget reads it from the handler's JSON answer: its name and size, and the
    /// handler's URLs that deliver and delete it.
    /// </summary>
    public class FilesStatus
    {
        public const string HandlerPath = "/UploadHandler.ashx";

        public string name { get; set; }
        public long size { get; set; }
        public string url { get; set; }
        public string delete_url { get; set; }
        public string delete_type { get; set; }

        public FilesStatus(FileInfo fileInfo)
        {
            name = fileInfo.Name;
            size = fileInfo.Length;
            url = HandlerPath + "?f=" + Uri.EscapeDataString(fileInfo.Name);
            delete_url = url;
            delete_type = "DELETE";
        }
    }
}
