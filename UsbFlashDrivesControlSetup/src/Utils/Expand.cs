/*
 * Unpacks a gzip file embedded as an application resource into a file on disk, copying the
 * decompressed bytes in 1 KB chunks.
 */
using System.IO;
using System.Windows;
using System.IO.Compression;

namespace UsbFlashDrivesControl.Utils
{
    public static class Expand
    {
        public static void UncompressResource( string resourceFileName, string destinationFile )
        {
            var resourcesInfo = Application.GetResourceStream( new System.Uri( string.Format( "pack://application:,,,/Resources/{0}", resourceFileName ) ) );
            // With no resource info, it returns before the destination file is created.
            if ( resourcesInfo == null ) return;
            using ( var resource = resourcesInfo.Stream )
            using ( var destination = File.Create( destinationFile ) )
            using ( var decompress = new GZipStream( resource, CompressionMode.Decompress ) )
            {
                var buffer = new byte[ 1024 ];
                int count;
                // Read returns 0 only at the end of the data, and a read may fill only part of the
                // buffer, so just count bytes are written.
                while ( ( count = decompress.Read( buffer, 0, buffer.Length ) ) > 0 )
                    destination.Write( buffer, 0, count );
            }
        }
    }
}
