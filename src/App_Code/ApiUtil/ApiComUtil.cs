using System;
using System.IO;

namespace IxriDor.App_Code.ApiUtil
{
    /// <summary>
    /// Reads a request body into memory, stopping at the size named; callers refuse anything
    /// longer than 1,000,000 bytes themselves.
    /// </summary>
    public class ApiComUtil
    {
        public byte[] get1MbBytes(Stream data) { return ReadUpTo(data, 1024 * 1024); }

        public byte[] get10MbBytes(Stream data) { return ReadUpTo(data, 10 * 1024 * 1024); }

        private static byte[] ReadUpTo(Stream data, int limit)
        {
            var body = new MemoryStream();
            var buffer = new byte[81920];
            int read;
            while (body.Length < limit && (read = data.Read(buffer, 0, (int)Math.Min(buffer.Length, limit - body.Length))) > 0)
                body.Write(buffer, 0, read);
            return body.ToArray();
        }
    }
}
