/*
 * Maps a file extension or a stream's leading bytes to a MIME type string, returning
 * "unknown/unknown" when no lookup succeeds. Extensions are checked against the registry's
 * content-type database, then a short built-in list; streams have up to 256 bytes read, rewound
 * and sniffed by urlmon's FindMimeFromData.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using Microsoft.Win32;

namespace MimeHelper {
public static class Mime {

    [DllImport("urlmon.dll", CharSet = CharSet.Auto)]
    extern private static UInt32 FindMimeFromData(
        UInt32 pBC,
        [MarshalAs(UnmanagedType.LPStr)] String pwzUrl,
        [MarshalAs(UnmanagedType.LPArray)] byte[] pBuffer,
        UInt32 cbSize,
        [MarshalAs(UnmanagedType.LPStr)] String pwzMimeProposed,
        UInt32 dwMimeFlags,
        out IntPtr ppwzMimeOut,
        UInt32 dwReserverd
    );

    // This is to get a mime type from a file extension.
    public static String Get(String sExtension) {
        String sExt = sExtension.ToLower();
        RegistryKey regKey = Registry.ClassesRoot.OpenSubKey(@"MIME\Database\Content Type");
        using (regKey)
            foreach (String sName in regKey.GetSubKeyNames()) {
                // Each subkey name is a MIME type; the first whose Extension value equals the
                // lowercased input wins.
                RegistryKey key = regKey.OpenSubKey(sName);
                using (key)
                    if (sExt.Equals(key.GetValue("Extension"))) { return sName; }
            }
        switch (sExt) {
        case "rss": return "application/rss+xml";
        case "xml": return "application/xml";
        case "html": return "text/html";
        }
        return "unknown/unknown";
    }

    // This is to get a mime type from the content of a file/stream.
    public static String Get(Stream stream) {
        byte[] bBuffer = new byte[256];
        int iCnt;

        try {
            // At most 256 bytes are read, and only those are sniffed.
            if (stream.Length >= 256) {
                iCnt = stream.Read(bBuffer, 0, 256);
            } else {
                iCnt = stream.Read(bBuffer, 0, (int)stream.Length);
            }
            // Rewinding by the count actually read restores the caller's position; an unseekable
            // stream throws and yields "unknown/unknown".
            stream.Position -= iCnt;
        } catch (Exception) {
            return "unknown/unknown";
        }

        try {
            IntPtr mimePtr;
            // A nonzero result means sniffing failed.
            if (FindMimeFromData(0, null, bBuffer, (UInt32)iCnt, null, 0, out mimePtr, 0) != 0) { return "unknown/unknown"; }

            String sMime = Marshal.PtrToStringUni(mimePtr);
            // The string is copied before its unmanaged buffer is freed.
            Marshal.FreeCoTaskMem(mimePtr);
            return sMime;
        } catch (Exception) {
            return "unknown/unknown";
        }
    }
}}
