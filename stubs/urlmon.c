/* Stand-in for Windows' urlmon.dll off Windows: FindMimeFromData hands the buffer to libmagic.
   src/MimeHelper.csproj builds it as urlmon.dll.so. */
#include <magic.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

int32_t FindMimeFromData(void *pBC, const uint16_t *pwzUrl, const void *pBuffer, uint32_t cbSize,
                         const uint16_t *pwzMimeProposed, uint32_t dwMimeFlags, uint16_t **ppwzMimeOut,
                         uint32_t dwReserved) {
    int32_t hr = (int32_t)0x80004005; /* E_FAIL */
    magic_t magic = magic_open(MAGIC_MIME_TYPE);
    const char *mime = magic && magic_load(magic, NULL) == 0 ? magic_buffer(magic, pBuffer, cbSize) : NULL;
    if (mime) {
        size_t n = strlen(mime) + 1;
        *ppwzMimeOut = malloc(n * sizeof(uint16_t));
        for (size_t i = 0; i < n; i++) (*ppwzMimeOut)[i] = (unsigned char)mime[i];
        hr = 0;
    }
    if (magic) magic_close(magic);
    return hr;
}
