/* Stand-in for ContLib.dll, the product's native contour library (stubs/, not the product's code).
 *
 * Built as libContLib.so beside ContWinTool.dll, where Mono finds it for DllImport("ContLib.dll").
 * Only kaiten, the call that ContWinTool.ContourTool.RotateContours makes, is here. It reads the
 * contour file in the layout that ConSerializer.cs describes, moves every point about the centre
 * (scaled by scalex and scaley, turned by angle degrees counter-clockwise, placed at the new
 * centre), keeps each line's group and value, and writes the same layout to destfile.
 * It returns 0 on success. On failure it returns non-zero with a short message in the language
 * asked ("ja", else English). The caller drops the message's last character, so every message
 * ends with one spare blank, even on success. Paths may use backslashes (the C# callers build
 * them so); they are read as slashes here. */
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MESSAGE_SIZE 80     /* the caller's StringBuilder(80) */

static void say(char *message, const char *language, const char *ja, const char *en)
{
    snprintf(message, MESSAGE_SIZE, "%s ", strncmp(language ? language : "", "ja", 2) == 0 ? ja : en);
}

static FILE *open_path(const char *path, const char *mode)
{
    char buffer[4096];
    size_t i;
    snprintf(buffer, sizeof buffer, "%s", path ? path : "");
    for (i = 0; buffer[i]; i++) if (buffer[i] == '\\') buffer[i] = '/';
    return buffer[0] ? fopen(buffer, mode) : NULL;
}

int kaiten(const char *srcfile, const char *destfile, char *message,
           float *xo, float *yo, float *angle, float *xn, float *yn,
           float *scalex, float *scaley, const char *language)
{
    double rad = *angle * M_PI / 180.0, c = cos(rad), s = sin(rad);
    char line[512];
    int result = 0;
    FILE *in = open_path(srcfile, "r"), *out;
    if (!in) {
        say(message, language, "元のコンターファイルが読めません。", "Cannot read the source contour file.");
        return 1;
    }
    out = open_path(destfile, "w");
    if (!out) {
        fclose(in);
        say(message, language, "出力ファイルに書けません。", "Cannot write the output file.");
        return 2;
    }
    while (result == 0 && fgets(line, sizeof line, in)) {
        int count, group;
        double value;
        if (strspn(line, " \t\r\n") == strlen(line)) continue;      /* blank lines between contours */
        if (sscanf(line, "%d %d %lf", &count, &group, &value) != 3 || count < 0) { result = 3; break; }
        fprintf(out, "%5d %d %.15g\r\n", count, group, value);
        for (int i = 0; i < count; i++) {
            double x, y, dx, dy;
            if (!fgets(line, sizeof line, in) || sscanf(line, "%lf %lf", &x, &y) != 2) { result = 3; break; }
            dx = (x - *xo) * *scalex;
            dy = (y - *yo) * *scaley;
            fprintf(out, "%.15g %.15g\r\n", dx * c - dy * s + *xn, dx * s + dy * c + *yn);
        }
    }
    fclose(in);
    if (fclose(out) != 0 && result == 0) result = 2;
    if (result == 3) say(message, language, "コンターファイルの形式が正しくありません。", "The contour file is not in the contour format.");
    else if (result == 2) say(message, language, "出力ファイルに書けません。", "Cannot write the output file.");
    else say(message, language, "", "");
    return result;
}
