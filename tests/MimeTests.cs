/*
 * Checks Mime.Get on extensions, on a seekable stream whose position must be restored, and on an
 * unseekable stream.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using MimeHelper;
using Xunit;

public class MimeTests {
    [Fact]
    public void ExtensionGivesDatabaseTypeThenFallbackThenUnknown() {
        Assert.Equal("text/html", Mime.Get(".HTML"));
        Assert.Equal("application/rss+xml", Mime.Get("rss"));
        Assert.Equal("unknown/unknown", Mime.Get(".nosuch"));
    }

    [Fact]
    public void StreamGivesTypeOfBytesReadAndStaysWhereItWas() {
        var stream = new MemoryStream(Encoding.ASCII.GetBytes("..<html><body>hi</body></html>"));
        // The asserts below expect a type from the bytes and the position back at 2.
        stream.Position = 2;
        Assert.Equal("text/html", Mime.Get(stream));
        Assert.Equal(2, stream.Position);
    }

    [Fact]
    public void UnseekableStreamGivesUnknown() {
        // A decompressing GZipStream cannot seek, so unknown is expected.
        Assert.Equal("unknown/unknown", Mime.Get(new GZipStream(new MemoryStream(), CompressionMode.Decompress)));
    }
}
