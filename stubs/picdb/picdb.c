/* Stand-in for picdb.dll, the mivenia database engine (a Windows DLL of another program that
   cannot be had). Exports the 24 entry points that 002-007_mivenia/src/mivenia32.cs import and
   keeps in memory what the calls hand it: users, the session's temporary file, terms
   (Schlagworte, Orte, Kategorien) with their upper term and links, marks, and the pictures asked
   about. Picture attributes come from the file itself. 0 means success, -1 an error.
   Built with gcc by stubs/picdb/picdb.targets as picdb.dll (an ELF object; Mono probes the name). */
#include <dirent.h>
#include <dlfcn.h>
#include <libgen.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <time.h>

#define MAX 1024
typedef struct { char art; char name[128]; int oben; int mark; } Begriff;
static Begriff begriffe[MAX];
static int nBegriffe, links[MAX][2], nLinks;
static char benutzer[64][2][128], bilder[MAX][4096], tmpDatei[4096];
static int nBenutzer, nBilder;

static void setze(char **ziel, const char *wert) { free(*ziel); *ziel = strdup(wert); }

static int finde(char art, const char *name)
{
	for (int i = 0; i < nBegriffe; i++)
		if (begriffe[i].art == art && strcmp(begriffe[i].name, name) == 0) return i;
	return -1;
}

static int einfuegen(char art, const char *name)
{
	if (!name || !*name || strlen(name) >= 128) return -1;
	if (finde(art, name) >= 0) return 0;
	if (nBegriffe == MAX) return -1;
	Begriff *b = &begriffe[nBegriffe++];
	b->art = art; strcpy(b->name, name); b->oben = -1; b->mark = 0;
	return 0;
}

/* unter wird Unterbegriff von ober; kein Zyklus */
static int aendern(char art, const char *unter, const char *ober)
{
	int u = finde(art, unter), o = finde(art, ober);
	if (u < 0 || o < 0) return -1;
	for (int i = o; i >= 0; i = begriffe[i].oben)
		if (i == u) return -1;
	begriffe[u].oben = o;
	return 0;
}

static int verbinden(char art, const char *basis, const char *synonym)
{
	int b = finde(art, basis), s = finde(art, synonym);
	if (b < 0 || s < 0 || b == s || nLinks == MAX) return -1;
	links[nLinks][0] = b; links[nLinks++][1] = s;
	return 0;
}

int insertWort(const char *s) { return einfuegen('W', s); }
int insertOrt(const char *s) { return einfuegen('O', s); }
int insertKategorie(const char *s) { return einfuegen('K', s); }
int changeWort(const char *u, const char *o) { return aendern('W', u, o); }
int changeOrt(const char *u, const char *o) { return aendern('O', u, o); }
int changeKategorie(const char *u, const char *o) { return aendern('K', u, o); }
int ConnectSchlagwortSchlagwort(const char *b, const char *s) { return verbinden('W', b, s); }
int ConnectOrtOrt(const char *b, const char *s) { return verbinden('O', b, s); }
int ConnectKategorieKategorie(const char *b, const char *s) { return verbinden('K', b, s); }

/* Die Datei zur Übertragung der Befehle; eine bestehende wird überschrieben. */
int WebSetTmpFile(const char *name)
{
	FILE *f = name && *name && strlen(name) < sizeof tmpDatei ? fopen(name, "w") : NULL;
	if (!f) return -1;
	fclose(f);
	strcpy(tmpDatei, name);
	return 0;
}

int WebDeleteTmpFile(void)
{
	int r = *tmpDatei ? remove(tmpDatei) : -1;
	*tmpDatei = 0;
	return r;
}

/* Ein neuer Benutzer wird mit seinem Passwort angelegt, ein bekannter muss es treffen. */
int WebConnectToDB(const char *user, const char *pass)
{
	if (!user || !*user || strlen(user) >= 128 || !pass || strlen(pass) >= 128) return -1;
	for (int i = 0; i < nBenutzer; i++)
		if (strcmp(benutzer[i][0], user) == 0) return strcmp(benutzer[i][1], pass) ? -1 : 0;
	if (nBenutzer == 64) return -1;
	strcpy(benutzer[nBenutzer][0], user);
	strcpy(benutzer[nBenutzer++][1], pass);
	return 0;
}

/* schreibt die Begriffe (Art, Name, Oberbegriff) und ihre Verbindungen in die temporäre Datei */
int export(void)
{
	FILE *f = *tmpDatei ? fopen(tmpDatei, "a") : NULL;
	if (!f) return -1;
	for (int i = 0; i < nBegriffe; i++)
		fprintf(f, "%c\t%s\t%s\n", begriffe[i].art, begriffe[i].name, begriffe[i].oben < 0 ? "" : begriffe[begriffe[i].oben].name);
	for (int i = 0; i < nLinks; i++)
		fprintf(f, "%c\t%s\t=%s\n", begriffe[links[i][0]].art, begriffe[links[i][0]].name, begriffe[links[i][1]].name);
	fclose(f);
	return 0;
}

/* markiert die Begriffe, deren Name die Anfrage enthält */
int miveniaQuery(const char *anfrage, int64_t *count)
{
	if (!anfrage) return -1;
	*count = 0;
	for (int i = 0; i < nBegriffe; i++)
		if (strstr(begriffe[i].name, anfrage)) { begriffe[i].mark = 1; (*count)++; }
	return 0;
}

int getCountMarked(int64_t *count)
{
	*count = 0;
	for (int i = 0; i < nBegriffe; i++) *count += begriffe[i].mark;
	return 0;
}

int clearMarks(void)
{
	for (int i = 0; i < nBegriffe; i++) begriffe[i].mark = 0;
	return 0;
}

/* Zusatzdateien: Dateien im selben Ordner mit demselben Namen vor dem Punkt */
int getZusatzdateien(const char *path, int64_t *count, char **datei1, char **datei2)
{
	struct stat st;
	if (!path || stat(path, &st) != 0) return -1;
	char d[4096], b[4096], stamm[4096], voll[8192];
	snprintf(d, sizeof d, "%s", path); snprintf(b, sizeof b, "%s", path);
	char *ordner = dirname(d), *name = basename(b), *punkt = strrchr(name, '.');
	snprintf(stamm, sizeof stamm, "%.*s.", (int)(punkt ? punkt - name : (long)strlen(name)), name);
	DIR *dir = opendir(ordner);
	if (!dir) return -1;
	*count = 0;
	for (struct dirent *e; (e = readdir(dir));) {
		if (strncmp(e->d_name, stamm, strlen(stamm)) != 0 || strcmp(e->d_name, name) == 0) continue;
		snprintf(voll, sizeof voll, "%s/%s", ordner, e->d_name);
		if (++*count <= 2) setze(*count == 1 ? datei1 : datei2, voll);
	}
	closedir(dir);
	return 0;
}

static int bild(const char *path)
{
	for (int i = 0; i < nBilder; i++)
		if (strcmp(bilder[i], path) == 0) return i;
	if (nBilder == MAX || strlen(path) >= 4096) return -1;
	strcpy(bilder[nBilder], path);
	return nBilder++;
}

static int istRaw(const char *path)
{
	static const char *raw[] = { ".cr2", ".nef", ".dng", ".arw", ".orf", ".raw", ".rw2", ".pef" };
	const char *p = strrchr(path, '.');
	for (size_t i = 0; p && i < sizeof raw / sizeof *raw; i++)
		if (strcasecmp(p, raw[i]) == 0) return 1;
	return 0;
}

/* Attribute aus der Datei selbst; die übrigen Felder bleiben, wie sie übergeben wurden. */
int getPicAttr(const char *path, char **schlagworte, char **kategorien, char **orte, char **personen,
	char **datmade, char **text, char **autor, char **kuenstler, char **kunstTitel, char **kunstDatum,
	char **einfuegeDatum, int32_t *blitz, int32_t *farbe, char **marke, char **modell, char **zeit,
	char **blende, char **fokus, char **belichtung, char **brennweite, char **extension, char **resolution,
	char **iptc_autor, char **iptc_caption, char **iptc_infos, char **iptc_autorname, char **iptc_titel,
	char **iptc_rights, char **iptc_source, char **iptc_objectname, char **iptc_city, char **iptc_state,
	char **iptc_county, char **iptc_code, char **iptc_copyright, char **origfilename, char **iso,
	int32_t *iptc_URGENCY, int32_t *Bytes, int64_t *ID, int32_t *Src, int32_t *MagAlb, int32_t *DiaBild,
	int32_t *Mark, int32_t *Order, int32_t *CountDoubletten, int64_t *nIDWebuser, int16_t *nIsRaw,
	int64_t *nIDGruppe, int64_t *nIsSpecial)
{
	struct stat st;
	int id;
	if (!path || stat(path, &st) != 0 || (id = bild(path)) < 0) return -1;
	char b[4096], datum[32];
	snprintf(b, sizeof b, "%s", path);
	const char *name = basename(b), *punkt = strrchr(name, '.');
	strftime(datum, sizeof datum, "%Y-%m-%d %H:%M:%S", localtime(&st.st_mtime));
	setze(datmade, datum);
	setze(extension, punkt ? punkt + 1 : "");
	setze(origfilename, name);
	*Bytes = (int32_t)st.st_size;
	*ID = id + 1;
	*nIsRaw = istRaw(path);
	return 0;
}

/* entfernt das Bild aus der Datenbank, nicht die Datei */
int picdbrnr(uint32_t id)
{
	if (id < 1 || id > (uint32_t)nBilder || !*bilder[id - 1]) return -1;
	*bilder[id - 1] = 0;
	return 0;
}

/* Ergebnislisten: eine Zeile je Treffer in <temporäre Datei>.sel */
static FILE *liste(char **path)
{
	char p[4200];
	snprintf(p, sizeof p, "%s.sel", tmpDatei);
	FILE *f = *tmpDatei ? fopen(p, "w") : NULL;
	if (f) setze(path, p);
	return f;
}

/* art 0: alle Bilder, 1: Raw-Bilder, 2: besondere (kennt der Stand-in nicht, die Liste bleibt leer) */
static int bilderListe(int art, int32_t *end, int32_t *rows, char **path)
{
	FILE *f = liste(path);
	if (!f) return -1;
	*rows = 0;
	for (int i = 0; i < nBilder; i++)
		if (*bilder[i] && (art == 0 || (art == 1 && istRaw(bilder[i])))) { fprintf(f, "%d\t%s\n", i + 1, bilder[i]); (*rows)++; }
	fclose(f);
	*end = 1;
	return 0;
}

static int begriffListe(const char *anfrage, int32_t *end, int32_t *rows, char **path)
{
	FILE *f = liste(path);
	if (!f) return -1;
	*rows = 0;
	for (int i = 0; i < nBegriffe; i++)
		if (anfrage ? strstr(begriffe[i].name, anfrage) != NULL : begriffe[i].mark) { fprintf(f, "%c\t%s\n", begriffe[i].art, begriffe[i].name); (*rows)++; }
	fclose(f);
	*end = 1;
	return 0;
}

int AdminSelectAllImages(int call, int32_t *end, int32_t *rows, char **path) { return bilderListe(0, end, rows, path); }
int AdminSelectAllRawImages(int call, int32_t *end, int32_t *rows, char **path) { return bilderListe(1, end, rows, path); }
int AdminSelectAllSpcImages(int call, int32_t *end, int32_t *rows, char **path) { return bilderListe(2, end, rows, path); }
int WebSelectToDynamicSelect(int call, const char *cmd, int32_t *end, int32_t *rows, char **path, int idWebUser, int idGuest)
{
	return cmd ? begriffListe(cmd, end, rows, path) : -1;
}
int WebSelectMarked(int call, int32_t *end, int32_t *rows, char **path, int idWebUser, int idGuest)
{
	return begriffListe(NULL, end, rows, path);
}

/* kernel32's LoadLibraryEx for Mono on Linux, mapped by mivenia32.dll.config: loads the library
   named by the Windows path, its backslashes turned into slashes; the flags are ignored. */
void *LoadLibraryEx(const char *fileName, void *dummy, int flags)
{
	char path[4096];
	if (!fileName || strlen(fileName) >= sizeof path) return NULL;
	strcpy(path, fileName);
	for (char *p = path; *p; p++)
		if (*p == '\\') *p = '/';
	return dlopen(path, RTLD_NOW);
}
