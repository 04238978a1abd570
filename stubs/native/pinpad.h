/* What the TEF client stand-ins (clisitef.c, scopeapi.c) share: the approval rules for a card (Luhn check, amount at
 * most LIMITE_CENTAVOS), the amount as the program sends it, the card's brand code, and the pinpad, whose keys the
 * customer types are read, one entry a line, from pinpad.txt in the working folder. */
#include <stdio.h>
#include <string.h>

#define LIMITE_CENTAVOS 500000L

static void copia(char *d, const char *s, size_t n) { snprintf(d, n, "%s", s ? s : ""); }

/* Amount as the program sends it ("N2", any separators): the digits are the cents. */
static long centavos(const char *s)
{
    long v = 0;
    for (; s && *s; s++) if (*s >= '0' && *s <= '9') v = v * 10 + (*s - '0');
    return v;
}

static int luhn(const char *n)
{
    int soma = 0, dobra = 0, len = strlen(n);
    if (len < 13 || len > 19) return 0;
    for (int i = len - 1; i >= 0; i--) {
        if (n[i] < '0' || n[i] > '9') return 0;
        int d = n[i] - '0';
        if (dobra && (d *= 2) > 9) d -= 9;
        soma += d; dobra = !dobra;
    }
    return soma % 10 == 0;
}

static const char *codbandeira(const char *n) { return n[0] == '4' ? "00001" : n[0] == '5' ? "00002" : n[0] == '3' ? "00004" : "00031"; }

/* The next line of pinpad.txt (taken out of the file), or NULL when there is none. */
static char *le_teclado(char *d, size_t n)
{
    FILE *f = fopen("pinpad.txt", "r");
    char resto[8192] = "";
    if (!f) return NULL;
    if (!fgets(d, n, f)) { fclose(f); return NULL; }
    size_t r = fread(resto, 1, sizeof resto - 1, f);
    resto[r] = 0;
    fclose(f);
    f = fopen("pinpad.txt", "w");
    if (f) { fputs(resto, f); fclose(f); }
    d[strcspn(d, "\r\n")] = 0;
    return d;
}
