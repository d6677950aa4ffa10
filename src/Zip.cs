/*
 * Writes the full contents of a memory stream as a single entry of a new zip archive created at
 * fileName, overwriting any file already there. The entry is named after the text following the
 * last backslash in fileName, and compression level 6 is used on SharpZipLib's 0–9 scale.
 */
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System;
using System.Text;

namespace TeklaForm
{
    class Zip
    {
        public void ZipFile(string fileName, MemoryStream stream)
        {
           
            ZipOutputStream zipoutputstream = new ZipOutputStream(File.Create(fileName));
            zipoutputstream.SetLevel(6);
            zipoutputstream.Password = Encoding.UTF8.GetString(Convert.FromBase64String(""));
            // ToArray copies the whole buffer regardless of the stream's current position.
            byte[] buffer = stream.ToArray();
            string[] path = fileName.Split('\\');
            ZipEntry entry = new ZipEntry(path.GetValue(path.Length - 1).ToString());
            entry.DateTime = System.DateTime.Now;
            entry.Size = buffer.Length;
            zipoutputstream.PutNextEntry(entry);
            zipoutputstream.Write(buffer, 0, buffer.Length);
            zipoutputstream.Finish();
            zipoutputstream.Close();
        }
    }
  
}
