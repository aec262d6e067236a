/*
 * Prints each argument file's MIME type by extension, then by content.
 */
#:project ../src/MimeHelper.csproj
using MimeHelper;

foreach (var file in args) {
    using var stream = File.OpenRead(file);
    Console.WriteLine($"{file} {Mime.Get(Path.GetExtension(file))} {Mime.Get(stream)}");
}
