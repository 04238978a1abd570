/* Stands in for the CliSiTef client library (CliSiTef32I.dll / libclisitef.so) and its pinpad.
 * Runs the interactive flows as CliSitefAPI drives them: sale (1 cheque, 2 debit, 3 credit), admin menu (110),
 * gift card top-up (24, the operation code frmGiftCard sends: card and value typed, the value returned in field 504),
 * pending list (130), cancellation (200), pinpad data (789). A sale is approved when the card number passes the
 * Luhn check (else -41) and the amount is at most LIMITE_CENTAVOS (else -40). Transactions (card masked) are kept in
 * CliSiTef.trn in the working folder; the pinpad keys the customer types are read, one entry a line, from
 * pinpad.txt there, and its display goes to pinpad-display.txt. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include "pinpad.h"

#define MAXTRN 512

typedef struct { long nsu; char cupom[24], data[12], hora[12]; int func; long centavos; char st; char cartao[24]; long aut; int sessao; } trn_t;

static trn_t trn[MAXTRN];
static int ntrn, sessao;
static char ip[64], loja[16], terminal[16];
static int configurado, funcao, passo, opcao;
static long valor;
static char cupom[24], data[12], hora[12], cartao[24], digitado[64];
static char campos[16][1024]; static int tipos[16], ncampos, icampo, retfinal;

static void carrega(void)
{
    FILE *f = fopen("CliSiTef.trn", "r");
    ntrn = 0;
    if (!f) return;
    while (ntrn < MAXTRN && fscanf(f, "%ld|%23[^|]|%11[^|]|%11[^|]|%d|%ld|%c|%23[^|]|%ld|%d\n", &trn[ntrn].nsu, trn[ntrn].cupom,
               trn[ntrn].data, trn[ntrn].hora, &trn[ntrn].func, &trn[ntrn].centavos, &trn[ntrn].st, trn[ntrn].cartao, &trn[ntrn].aut, &trn[ntrn].sessao) == 10)
        ntrn++;
    fclose(f);
}

static void grava(void)
{
    FILE *f = fopen("CliSiTef.trn", "w");
    if (!f) return;
    for (int i = 0; i < ntrn; i++)
        fprintf(f, "%ld|%s|%s|%s|%d|%ld|%c|%s|%ld|%d\n", trn[i].nsu, trn[i].cupom[0] ? trn[i].cupom : "-", trn[i].data[0] ? trn[i].data : "-",
                trn[i].hora[0] ? trn[i].hora : "-", trn[i].func, trn[i].centavos, trn[i].st, trn[i].cartao, trn[i].aut, trn[i].sessao);
    fclose(f);
}

static const char *limpo(const char *s) { return strcmp(s, "-") ? s : ""; }


static const char *bandeira(const char *n) { return n[0] == '4' ? "VISA" : n[0] == '5' ? "MASTERCARD" : n[0] == '3' ? "AMEX" : "ELO"; }

static void campo(int tipo, const char *fmt, ...)
{
    __builtin_va_list ap;
    __builtin_va_start(ap, fmt);
    vsnprintf(campos[ncampos], sizeof campos[0], fmt, ap);
    __builtin_va_end(ap);
    tipos[ncampos++] = tipo;
}

static trn_t *nova(int func, long cents, const char *card)
{
    long nsu = 0;
    for (int i = 0; i < ntrn; i++) if (trn[i].nsu > nsu) nsu = trn[i].nsu;
    if (ntrn >= MAXTRN) return NULL;
    trn_t *t = &trn[ntrn++];
    memset(t, 0, sizeof *t);
    t->nsu = nsu + 1; t->func = func; t->centavos = cents; t->st = 'P'; t->sessao = sessao;
    copia(t->cupom, cupom, sizeof t->cupom); copia(t->data, data, sizeof t->data); copia(t->hora, hora, sizeof t->hora);
    long a = 0;
    for (const char *p = card; *p; p++) a = (a * 31 + *p) % 1000000;
    t->aut = (a + cents * 7 + t->nsu) % 1000000;
    size_t l = strlen(card);
    snprintf(t->cartao, sizeof t->cartao, "%.6s%.*s%s", card, l > 10 ? (int)(l - 10) : 0, "*********", l > 4 ? card + l - 4 : "");
    return t;
}

static void comprovantes(trn_t *t, const char *titulo, int reimpressao)
{
    char via[1024];
    const char *c = t->cartao;
    size_t l = strlen(c);
    snprintf(via, sizeof via, "%s%s\nLOJA %s TERMINAL %s\n%s ************%s\nVALOR: %ld,%02ld\nNSU: %06ld  AUT: %06ld\nDATA: %s %s\n",
             reimpressao ? "REIMPRESSAO\n" : "", titulo, loja, terminal, bandeira(c), l > 4 ? c + l - 4 : c,
             t->centavos / 100, t->centavos % 100, t->nsu, t->aut, t->data, t->hora);
    campo(121, "VIA CLIENTE\n%s", via);
    if (!reimpressao) campo(122, "VIA ESTABELECIMENTO\n%s", via);
}

static void resultado_venda(trn_t *t)
{
    campo(100, funcao == 2 ? "0100" : funcao == 1 ? "0000" : "0200");
    campo(131, "00005");
    campo(132, "%s", codbandeira(t->cartao));
    campo(133, "%06ld", t->nsu);
    campo(134, "%06ld", t->nsu);
    campo(135, "%06ld", t->aut);
    campo(136, "%.6s", t->cartao);
    campo(156, "%s", bandeira(t->cartao));
    campo(157, "%s", loja);
    comprovantes(t, funcao == 24 ? "RECARGA GIFT CARD" : funcao == 2 ? "COMPRA DEBITO" : funcao == 1 ? "CONSULTA CHEQUE" : "COMPRA CREDITO", 0);
}

int ConfiguraIntSiTefInterativo(const char *IPSiTef, const char *IdLoja, const char *IdTerminal, short Reservado)
{
    (void)Reservado;
    if (!IPSiTef || !*IPSiTef || !IdTerminal || !*IdTerminal) return 1;
    copia(ip, IPSiTef, sizeof ip); copia(loja, IdLoja, sizeof loja); copia(terminal, IdTerminal, sizeof terminal);
    configurado = 1;
    return 0;
}

int VerificaPresencaPinPad(void) { return configurado ? 1 : 0; }

int EscreveMensagemPermanentePinPad(const char *Mensagem)
{
    FILE *f = fopen("pinpad-display.txt", "w");
    if (!f) return -43;
    fprintf(f, "%s\n", Mensagem ? Mensagem : "");
    fclose(f);
    return 0;
}

/* 0 yes, 1 no, as CapturaSimNaoPinPad reads it; the customer's key is the next pinpad entry (S/1 yes). */
int LeSimNaoPinPad(const char *Mensagem)
{
    char tecla[64];
    EscreveMensagemPermanentePinPad(Mensagem);
    if (!le_teclado(tecla, sizeof tecla)) return -43;
    return (tecla[0] == 'S' || tecla[0] == 's' || tecla[0] == '1') ? 0 : 1;
}

int IniciaFuncaoSiTefInterativo(int Funcao, const char *Valor, const char *CupomFiscal, const char *DataFiscal, const char *HoraFiscal,
                                const char *Operador, const char *ParamAdic)
{
    (void)Operador; (void)ParamAdic;
    if (!configurado) return -1;
    if (Funcao != 1 && Funcao != 2 && Funcao != 3 && Funcao != 110 && Funcao != 130 && Funcao != 200 && Funcao != 789 && Funcao != 24) return -3;
    carrega();
    funcao = Funcao; valor = centavos(Valor); passo = 0; opcao = 0; ncampos = icampo = 0; retfinal = 0;
    copia(cupom, CupomFiscal, sizeof cupom); copia(data, DataFiscal, sizeof data); copia(hora, HoraFiscal, sizeof hora);
    cartao[0] = digitado[0] = 0;
    sessao++;
    return 10000;
}

/* One command a round: sets ProximoComando/TipoCampo and the buffer; reads the answer the program left there. */
static int comando(int *prox, int *tipo, short *min, short *max, char *buf, int pc, int tc, int mn, int mx, const char *texto)
{
    *prox = pc; *tipo = tc; *min = mn; *max = mx;
    snprintf(buf, 1024, "%s", texto);
    return 10000;
}

static int entrega(int *prox, int *tipo, char *buf)
{
    if (icampo < ncampos) {
        *prox = 0; *tipo = tipos[icampo];
        snprintf(buf, 1024, "%s", campos[icampo++]);
        return 10000;
    }
    *prox = 0; *tipo = -1; buf[0] = 0;
    return retfinal;
}

int ContinuaFuncaoSiTefInterativo(int *ProximoComando, int *TipoCampo, short *TamanhoMinimo, short *TamanhoMaximo, char *Buffer,
                                  int TamBuffer, int Continua)
{
    char resp[64];
    (void)TamBuffer;
    if (!funcao) return -9;
    if (Continua == -1) { funcao = 0; return -2; }
    copia(resp, Buffer, sizeof resp);
    resp[strcspn(resp, " \r\n")] = 0;
    Buffer[0] = 0;
    int p = passo++;
    *ProximoComando = 0; *TipoCampo = -1;

    if (p > 0 && ncampos > 0) return entrega(ProximoComando, TipoCampo, Buffer);

    switch (funcao) {
    case 1: case 2: case 3: case 200:
        if (funcao == 200 || opcao == 1) {
            if (p == 0) return comando(ProximoComando, TipoCampo, TamanhoMinimo, TamanhoMaximo, Buffer, 2, -1, 0, 0, "Cancelamento - digite o NSU da transacao");
            if (p == 1) return comando(ProximoComando, TipoCampo, TamanhoMinimo, TamanhoMaximo, Buffer, 30, -1, 1, 6, "NSU da transacao");
            long nsu = atol(resp);
            trn_t *o = NULL;
            for (int i = 0; i < ntrn; i++) if (trn[i].nsu == nsu && trn[i].func >= 1 && trn[i].func <= 3 && trn[i].st == 'C') o = &trn[i];
            if (!o) { retfinal = -41; return entrega(ProximoComando, TipoCampo, Buffer); }
            trn_t *t = nova(200, o->centavos, o->cartao);
            snprintf(t->cupom, sizeof t->cupom, "%ld", o->nsu);
            grava();
            campo(133, "%06ld", t->nsu);
            comprovantes(t, "CANCELAMENTO", 0);
            return entrega(ProximoComando, TipoCampo, Buffer);
        }
        if (p == 0) return comando(ProximoComando, TipoCampo, TamanhoMinimo, TamanhoMaximo, Buffer, 3, -1, 0, 0, "Insira ou passe o cartao");
        if (p == 1) return comando(ProximoComando, TipoCampo, TamanhoMinimo, TamanhoMaximo, Buffer, 2, -1, 0, 0, "Digite o numero do cartao");
        if (p == 2) return comando(ProximoComando, TipoCampo, TamanhoMinimo, TamanhoMaximo, Buffer, 30, 512, 13, 19, "Numero do cartao");
        copia(cartao, resp, sizeof cartao);
        if (!luhn(cartao)) { funcao = 0; return -41; }
        if (valor <= 0 || valor > LIMITE_CENTAVOS) { funcao = 0; return -40; }
        trn_t *t = nova(funcao, valor, cartao);
        if (!t) return -4;
        grava();
        resultado_venda(t);
        return entrega(ProximoComando, TipoCampo, Buffer);

    case 24: {
        if (p == 0) return comando(ProximoComando, TipoCampo, TamanhoMinimo, TamanhoMaximo, Buffer, 30, 512, 13, 19, "Numero do cartao gift card");
        if (p == 1) { copia(cartao, resp, sizeof cartao); return comando(ProximoComando, TipoCampo, TamanhoMinimo, TamanhoMaximo, Buffer, 30, -1, 1, 9, "Valor a ser recarregado"); }
        valor = centavos(resp);
        if (!luhn(cartao)) { funcao = 0; return -41; }
        if (valor <= 0 || valor > LIMITE_CENTAVOS) { funcao = 0; return -40; }
        trn_t *t = nova(funcao, valor, cartao);
        if (!t) return -4;
        grava();
        campo(504, "%ld", valor);
        resultado_venda(t);
        return entrega(ProximoComando, TipoCampo, Buffer);
    }

    case 110:
        if (p == 0) return comando(ProximoComando, TipoCampo, TamanhoMinimo, TamanhoMaximo, Buffer, 2, -1, 0, 0, "Funcoes gerenciais - selecione uma opcao");
        if (p == 1) return comando(ProximoComando, TipoCampo, TamanhoMinimo, TamanhoMaximo, Buffer, 21, -1, 1, 1,
                                   "1:Cancelamento de transacao;2:Reimpressao do ultimo comprovante;3:Teste de comunicacao;");
        if (p == 2) {
            opcao = atoi(resp);
            if (opcao == 1) { funcao = 1; passo = 0; return ContinuaFuncaoSiTefInterativo(ProximoComando, TipoCampo, TamanhoMinimo, TamanhoMaximo, Buffer, TamBuffer, Continua); }
            if (opcao == 2) {
                trn_t *u = NULL;
                for (int i = 0; i < ntrn; i++) if (trn[i].st == 'C') u = &trn[i];
                if (!u) { retfinal = -41; return entrega(ProximoComando, TipoCampo, Buffer); }
                comprovantes(u, u->func == 200 ? "CANCELAMENTO" : u->func == 2 ? "COMPRA DEBITO" : "COMPRA CREDITO", 1);
                return entrega(ProximoComando, TipoCampo, Buffer);
            }
            if (opcao == 3) return comando(ProximoComando, TipoCampo, TamanhoMinimo, TamanhoMaximo, Buffer, 20, -1, 0, 0, "Confirma teste de comunicacao com o SiTef?");
            funcao = 0;
            return -3;
        }
        if (p == 3) {
            if (strcmp(resp, "0")) { funcao = 0; return -2; }
            char msg[128];
            snprintf(msg, sizeof msg, "Teste de comunicacao com o SiTef %s OK", ip);
            return comando(ProximoComando, TipoCampo, TamanhoMinimo, TamanhoMaximo, Buffer, 22, -1, 0, 0, msg);
        }
        return entrega(ProximoComando, TipoCampo, Buffer);

    case 130: {
        int pend = 0;
        for (int i = 0; i < ntrn; i++) if (trn[i].st == 'P') pend++;
        campo(210, "%d", pend);
        for (int i = 0; i < ntrn; i++) if (trn[i].st == 'P') {
            campo(160, "%s", limpo(trn[i].cupom)); campo(161, "%06ld", trn[i].nsu);
            campo(163, "%s", limpo(trn[i].data)); campo(164, "%s", limpo(trn[i].hora));
        }
        return entrega(ProximoComando, TipoCampo, Buffer);
    }

    case 789: {
        static const char *nomes[] = { "CPF", "CNPJ", "TELEFONE", "SENHA", "TOKEN" };
        static int tp;
        if (p == 0) return comando(ProximoComando, TipoCampo, TamanhoMinimo, TamanhoMaximo, Buffer, 30, -1, 1, 1, "Tipo do dado");
        if (p == 1) {
            tp = atoi(resp);
            if (tp < 0 || tp > 4) { funcao = 0; return -20; }
            char msg[64];
            snprintf(msg, sizeof msg, "DIGITE O %s NO PINPAD", nomes[tp]);
            EscreveMensagemPermanentePinPad(msg);
            return comando(ProximoComando, TipoCampo, TamanhoMinimo, TamanhoMaximo, Buffer, 3, -1, 0, 0, msg);
        }
        if (!le_teclado(digitado, sizeof digitado)) { funcao = 0; return -43; }
        size_t n = strlen(digitado);
        if (!n || ((tp == 0 && n != 11) || (tp == 1 && n != 14))) { funcao = 0; return -41; }
        campo(0, "%s", digitado);
        return entrega(ProximoComando, TipoCampo, Buffer);
    }
    }
    return -12;
}

/* Confirma 1 confirms, 0 undoes the pending transactions of the cupom (an empty cupom: those of the last function);
 * a confirmed cancellation marks its original sale cancelled. */
void FinalizaTransacaoSiTefInterativo(int Confirma, const char *CupomFiscal, const char *DataFiscal, const char *HoraFiscal)
{
    (void)DataFiscal; (void)HoraFiscal;
    carrega();
    for (int i = 0; i < ntrn; i++) {
        trn_t *t = &trn[i];
        if (t->st != 'P') continue;
        int doCupom = CupomFiscal && *CupomFiscal ? t->func != 200 && !strcmp(limpo(t->cupom), CupomFiscal) : t->sessao == sessao;
        if (!doCupom) continue;
        t->st = Confirma ? 'C' : 'D';
        if (Confirma && t->func == 200)
            for (int j = 0; j < ntrn; j++) if (trn[j].nsu == atol(t->cupom)) trn[j].st = 'X';
    }
    grava();
    funcao = 0;
}
