/*
 * Stand-in for the tax office's unmanaged book validator (ValidadorLFE.dll), written from how
 * Validador.Core calls it (ServiceValidacao.ExecutarValidacaoArquivo through HelperDLLNaoGerenciada).
 * Linux shared object: gcc -shared -fPIC -O2 -o ValidadorLFE.dll validador.c
 *
 * int RealizarValidacao(const char* xmlParametros, char* caminhoRetorno, int tamanhoCaminhoRetorno)
 * reads <Parametros><Parametro id="N" valor="..."/>...</Parametros>, checks the book of parameter 1,
 * writes <ResultadoValidacao><Retorno><LogRetorno/></Retorno><DadosLivro/></ResultadoValidacao> to a
 * new file in the folder of parameter 2, copies its path into caminhoRetorno and returns
 * 1 (Sucesso) or 2 (Erros).
 */
#define _POSIX_C_SOURCE 200809L
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

#define SUCESSO 1
#define ERROS 2
#define NPARAMETROS 10
#define NCAMPOS0000 15

typedef struct { char *s; size_t n, cap; } Texto;

typedef struct
{
    Texto log;
    int erros, limite, limiteAtingido;
    char *cabecalho;
    char *campos[NCAMPOS0000];
} Validacao;

static char *texto_reservar(Texto *t, size_t extra)
{
    if (t->n + extra + 1 > t->cap)
    {
        size_t cap = t->cap ? t->cap : 256;
        while (t->n + extra + 1 > cap)
            cap *= 2;
        char *novo = realloc(t->s, cap);
        if (!novo)
            abort();
        t->s = novo;
        t->cap = cap;
    }
    return t->s + t->n;
}

static void texto_vprintf(Texto *t, const char *fmt, va_list ap)
{
    va_list copia;
    va_copy(copia, ap);
    int n = vsnprintf(NULL, 0, fmt, copia);
    va_end(copia);
    if (n < 0)
        return;
    vsnprintf(texto_reservar(t, (size_t)n), (size_t)n + 1, fmt, ap);
    t->n += (size_t)n;
}

static void texto_printf(Texto *t, const char *fmt, ...)
{
    va_list ap;
    va_start(ap, fmt);
    texto_vprintf(t, fmt, ap);
    va_end(ap);
}

static void latin1_para_utf8(Texto *t, const char *s, size_t n)
{
    char *o = texto_reservar(t, 2 * n), *inicio = o;
    for (size_t i = 0; i < n; i++)
    {
        unsigned char c = (unsigned char)s[i];
        if (c == 0)
            *o++ = '?';
        else if (c < 0x80)
            *o++ = (char)c;
        else
        {
            *o++ = (char)(0xC0 | (c >> 6));
            *o++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *o = '\0';
    t->n += (size_t)(o - inicio);
}

static void erro(Validacao *v, long linha, const char *fmt, ...)
{
    if (v->limite > 0 && v->erros >= v->limite)
    {
        if (!v->limiteAtingido)
            texto_printf(&v->log, "--@ Limite de %d erros atingido: os demais erros do arquivo não foram relatados.\n", v->limite);
        v->limiteAtingido = 1;
        return;
    }
    v->erros++;
    texto_printf(&v->log, "--@ ERRO. ");
    if (linha > 0)
        texto_printf(&v->log, "Linha %ld: ", linha);
    va_list ap;
    va_start(ap, fmt);
    texto_vprintf(&v->log, fmt, ap);
    va_end(ap);
    texto_printf(&v->log, "\n");
}

static char *atributo(const char *inicio, const char *fim, const char *nome)
{
    char padrao[16];
    snprintf(padrao, sizeof padrao, " %s=\"", nome);
    const char *a = strstr(inicio, padrao);
    if (!a || a >= fim)
        return NULL;
    a += strlen(padrao);
    const char *z = strchr(a, '"');
    if (!z || z > fim)
        return NULL;

    static const char *entidades[] = { "&amp;", "&lt;", "&gt;", "&quot;", "&apos;" };
    static const char caracteres[] = "&<>\"'";
    char *valor = malloc((size_t)(z - a) + 1), *o = valor;
    while (a < z)
    {
        int k = 5;
        if (*a == '&')
            for (k = 0; k < 5 && strncmp(a, entidades[k], strlen(entidades[k])) != 0; k++)
                ;
        if (k < 5)
        {
            *o++ = caracteres[k];
            a += strlen(entidades[k]);
        }
        else
            *o++ = *a++;
    }
    *o = '\0';
    return valor;
}

static void ler_parametros(const char *xml, char *parametros[NPARAMETROS])
{
    const char *e = xml;
    while (e && (e = strstr(e, "<Parametro ")) != NULL)
    {
        const char *fim = strchr(e, '>');
        if (!fim)
            break;
        char *id = atributo(e, fim, "id");
        int n = id ? atoi(id) : 0;
        if (n > 0 && n < NPARAMETROS && !parametros[n])
            parametros[n] = atributo(e, fim, "valor");
        free(id);
        e = fim;
    }
}

static int digitos(const char *s, size_t n)
{
    if (strlen(s) != n)
        return 0;
    for (size_t i = 0; i < n; i++)
        if (s[i] < '0' || s[i] > '9')
            return 0;
    return 1;
}

/* ddmmaaaa -> aaaammdd, 0 if not a valid date */
static long data(const char *s)
{
    static const int dias[] = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
    if (!digitos(s, 8))
        return 0;
    int d = (s[0] - '0') * 10 + s[1] - '0', m = (s[2] - '0') * 10 + s[3] - '0', a = atoi(s + 4);
    int bissexto = (a % 4 == 0 && a % 100 != 0) || a % 400 == 0;
    if (a < 1900 || m < 1 || m > 12 || d < 1 || d > dias[m - 1] + (m == 2 && bissexto))
        return 0;
    return a * 10000L + m * 100 + d;
}

static void verificar_0000(Validacao *v, const char *s, int ncampos)
{
    if (ncampos != NCAMPOS0000)
    {
        erro(v, 1, "o registro 0000 deve ter %d campos; foram encontrados %d.", NCAMPOS0000, ncampos);
        return;
    }
    v->cabecalho = strdup(s + 1);
    char *c = v->cabecalho;
    for (int i = 0; i < NCAMPOS0000; i++)
    {
        v->campos[i] = c;
        c = strchr(c, '|');
        *c++ = '\0';
    }
    char **f = v->campos;
    long ini = data(f[3]), fin = data(f[4]);
    if (!ini)
        erro(v, 1, "data inicial (DT_INI) inválida: '%s' (formato ddmmaaaa).", f[3]);
    if (!fin)
        erro(v, 1, "data final (DT_FIN) inválida: '%s' (formato ddmmaaaa).", f[4]);
    if (ini && fin && ini > fin)
        erro(v, 1, "a data inicial (DT_INI) é posterior à data final (DT_FIN).");
    else if (ini && fin && ini / 100 != fin / 100)
        erro(v, 1, "as datas inicial (DT_INI) e final (DT_FIN) devem estar no mesmo mês.");
    if ((*f[6] != '\0') == (*f[7] != '\0'))
        erro(v, 1, "informe apenas um dos campos CNPJ ou CPF.");
    if (*f[6] && !digitos(f[6], 14))
        erro(v, 1, "CNPJ inválido: '%s' (14 dígitos).", f[6]);
    if (*f[7] && !digitos(f[7], 11))
        erro(v, 1, "CPF inválido: '%s' (11 dígitos).", f[7]);
    if (!digitos(f[9], 13))
        erro(v, 1, "inscrição estadual (IE) inválida: '%s' (13 dígitos).", f[9]);
    if (strcmp(f[8], "DF") != 0)
        erro(v, 1, "UF inválida: '%s' (deve ser DF).", f[8]);
}

/* returns 1 when the record is a 9999 */
static int verificar_registro(Validacao *v, long num, const char *s, size_t n)
{
    if (n == 0)
    {
        erro(v, num, "linha em branco.");
        return 0;
    }
    if (n < 2 || s[0] != '|' || s[n - 1] != '|')
    {
        erro(v, num, "registro sem delimitador '|' no início ou no fim.");
        return 0;
    }
    int ncampos = -1;
    for (size_t i = 0; i < n; i++)
        ncampos += s[i] == '|';
    size_t nt = (size_t)(strchr(s + 1, '|') - (s + 1));
    int tipoValido = nt == 4;
    for (size_t i = 1; tipoValido && i <= 4; i++)
        tipoValido = (s[i] >= '0' && s[i] <= '9') || (s[i] >= 'A' && s[i] <= 'Z') || (s[i] >= 'a' && s[i] <= 'z');
    if (!tipoValido)
    {
        erro(v, num, "tipo de registro inválido (deve ter 4 letras ou dígitos).");
        if (num == 1)
            erro(v, 1, "o primeiro registro do arquivo deve ser o 0000.");
        return 0;
    }
    int e0000 = strncmp(s + 1, "0000|", 5) == 0;
    if (num == 1 && !e0000)
        erro(v, 1, "o primeiro registro do arquivo deve ser o 0000.");
    else if (num == 1)
        verificar_0000(v, s, ncampos);
    else if (e0000)
        erro(v, num, "o registro 0000 só pode aparecer na primeira linha.");
    return strncmp(s + 1, "9999|", 5) == 0;
}

static long verificar_livro(Validacao *v, FILE *f)
{
    char *bruto = NULL;
    size_t capacidade = 0;
    ssize_t n;
    Texto linha = { 0 };
    long num = 0, linha9999 = 0;
    while ((n = getline(&bruto, &capacidade, f)) != -1)
    {
        num++;
        while (n > 0 && (bruto[n - 1] == '\n' || bruto[n - 1] == '\r'))
            n--;
        linha.n = 0;
        latin1_para_utf8(&linha, bruto, (size_t)n);
        if (linha9999)
            erro(v, linha9999, "o registro 9999 deve ser o último do arquivo.");
        linha9999 = verificar_registro(v, num, linha.s, linha.n) ? num : 0;
    }
    if (ferror(f))
        erro(v, 0, "Não foi possível ler o arquivo até o fim.");
    else if (num == 0)
        erro(v, 0, "Arquivo vazio.");
    else if (!linha9999)
        erro(v, num, "o último registro do arquivo deve ser o 9999.");
    else
    {
        char *qtd = linha.s + 6;
        size_t nqtd = strcspn(qtd, "|");
        long valor = nqtd > 0 && strspn(qtd, "0123456789") == nqtd ? strtol(qtd, NULL, 10) : -1;
        if (qtd[nqtd] != '|' || qtd[nqtd + 1] != '\0')
            erro(v, num, "o registro 9999 deve ter 2 campos (|9999|QTD_LIN|).");
        else if (valor != num)
            erro(v, num, "QTD_LIN do registro 9999 ('%.*s') difere da quantidade de linhas do arquivo (%ld).", (int)nqtd, qtd, num);
    }
    free(bruto);
    free(linha.s);
    return num;
}

static void escrever_xml(FILE *f, const char *s)
{
    for (; s && *s; s++)
    {
        unsigned char c = (unsigned char)*s;
        switch (c)
        {
            case '&': fputs("&amp;", f); break;
            case '<': fputs("&lt;", f); break;
            case '>': fputs("&gt;", f); break;
            case '"': fputs("&quot;", f); break;
            case '\'': fputs("&apos;", f); break;
            default: fputc(c < 0x20 && c != '\t' && c != '\n' ? '?' : c, f);
        }
    }
}

static void gravar_retorno(const char *pasta, Validacao *v, long linhas, char *caminho, int tamanho)
{
    static const char *tags[] = { "CFDF", "CNPJ", "CPF", "NomeEmpresa", "DataInicial", "DataFinal", "TipoLivro" };
    static const int indices[] = { 9, 6, 7, 5, 3, 4, 2 };
    Texto nome = { 0 };
    texto_printf(&nome, "%s/RetornoValidacao_XXXXXX", pasta);
    int fd = mkstemp(nome.s);
    FILE *f = fd >= 0 ? fdopen(fd, "w") : NULL;
    if (f)
    {
        fputs("<ResultadoValidacao><Retorno><LogRetorno>", f);
        escrever_xml(f, v->log.s);
        fputs("</LogRetorno></Retorno><DadosLivro>", f);
        for (int i = 0; i < 7; i++)
        {
            fprintf(f, "<%s>", tags[i]);
            escrever_xml(f, v->cabecalho ? v->campos[indices[i]] : "");
            fprintf(f, "</%s>", tags[i]);
        }
        const char *ativ = v->cabecalho ? v->campos[14] : "";
        char tipo[3] = "00";
        if (digitos(ativ, 1))
            tipo[1] = ativ[0];
        else if (digitos(ativ, 2))
            memcpy(tipo, ativ, 2);
        fprintf(f, "<TipoEmpresa>%s</TipoEmpresa><QuantidadeLinhas>%ld</QuantidadeLinhas></DadosLivro></ResultadoValidacao>", tipo, linhas);
        if (fclose(f) == 0 && caminho && strlen(nome.s) < (size_t)tamanho)
            strcpy(caminho, nome.s);
        else
            remove(nome.s);
    }
    else if (fd >= 0)
        close(fd);
    free(nome.s);
}

static void gravar_log(const char *caminho, const char *livro, const char *progresso, Validacao *v, long linhas)
{
    FILE *f = caminho && *caminho ? fopen(caminho, "a") : NULL;
    if (!f)
        return;
    char agora[32];
    time_t t = time(NULL);
    struct tm tm;
    strftime(agora, sizeof agora, "%d/%m/%Y %H:%M:%S", localtime_r(&t, &tm));
    fprintf(f, "%s - %s - %s - ", agora, progresso ? progresso : "", livro ? livro : "");
    if (v->erros)
        fprintf(f, "não validado: %d erro(s)%s\n", v->erros, v->limiteAtingido ? " (limite atingido)" : "");
    else
        fprintf(f, "validado com sucesso: %ld linhas\n", linhas);
    fclose(f);
}

__attribute__((visibility("default")))
int RealizarValidacao(const char *xmlParametros, char *caminhoRetorno, int tamanhoCaminhoRetorno)
{
    char *p[NPARAMETROS] = { 0 };
    Validacao v = { 0 };
    long linhas = 0;
    if (caminhoRetorno && tamanhoCaminhoRetorno > 0)
        caminhoRetorno[0] = '\0';
    ler_parametros(xmlParametros, p);
    v.limite = p[7] ? atoi(p[7]) : 0;
    texto_reservar(&v.log, 0)[0] = '\0';

    if (!p[1] || !*p[1])
        erro(&v, 0, "Parâmetro 1 (arquivo a validar) não informado.");
    if (!p[2] || !*p[2])
        erro(&v, 0, "Parâmetro 2 (pasta de retorno) não informado.");
    if (p[9] && *p[9] && access(p[9], F_OK) != 0)
        erro(&v, 0, "Dados do PNL não encontrados.");
    if (p[1] && *p[1])
    {
        FILE *f = fopen(p[1], "rb");
        if (f)
        {
            linhas = verificar_livro(&v, f);
            fclose(f);
        }
        else
            erro(&v, 0, "Não foi possível ler o arquivo %s.", p[1]);
    }

    if (v.erros)
        texto_printf(&v.log, "Arquivo não validado: %d erro(s) relatado(s) em %ld linhas.", v.erros, linhas);
    else
        texto_printf(&v.log, "Arquivo validado com sucesso. %ld linhas verificadas.", linhas);

    const char *tmp = getenv("TMPDIR");
    gravar_retorno(p[2] && *p[2] ? p[2] : (tmp && *tmp ? tmp : "/tmp"), &v, linhas, caminhoRetorno, tamanhoCaminhoRetorno);
    gravar_log(p[3], p[1], p[8], &v, linhas);

    int resultado = v.erros ? ERROS : SUCESSO;
    for (int i = 0; i < NPARAMETROS; i++)
        free(p[i]);
    free(v.cabecalho);
    free(v.log.s);
    return resultado;
}
