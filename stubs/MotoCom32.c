/*
 * MotoCom32.c: a plain stand-in for MotoCom32.dll and the robot controller behind it, which are
 * a device and its driver and are not rebuilt here. Written from the declarations and comments of
 * src/MotoCom32.cs alone, after ../shared/stand-in.md: each handle that BscOpen gives is its own
 * simulated controller, held in memory in the calling process; nothing goes over a wire.
 * stubs/MotoCom32.targets builds it into libMotoCom32.dll.so, which .NET loads for "MotoCom32.dll".
 */
#include <arpa/inet.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct {
	double p[12];
	char s[33];
	short n;
} Var;

typedef struct {
	Var v;
	short full, type;
	int rconf;
} Dci;

typedef struct {
	int line, conn;
	char path[256];
	short servo, hold, play, oplock, brk, cycle, err;
	short alarm[8], nalarm, nextalarm;
	char job[33], master[16][33];
	short jobline, running, task, nextmaster, group;
	int robgroup, statgroup;
	double pos[12], frame[8][12];
	int rconf;
	short tool, nframe;
	char framename[8][33];
	Var var[8][100];
	short io[65536];
	Dci out, in;
	char fname[16][33], *fdata[16], raw[32767];
	int fsize[16], nraw, sent;
	short nfile, nextfile;
} Ctrl;

static Ctrl *ctrl[8];
static const char *alarmtext[] = {"", "SERVO OFF", "NO JOB", "NOT FOUND", "EXISTS"};

/* The controller of handle h, NULL when it is not open, or not connected where conn asks. */
static Ctrl *get(short h, int conn)
{
	return h >= 0 && h < 8 && ctrl[h] && (!conn || ctrl[h]->conn) ? ctrl[h] : NULL;
}
#define OPEN Ctrl *k = get(h, 0); if (!k) return -1
#define CONN Ctrl *k = get(h, 1); if (!k) return -1
#define SET(field, value) { CONN; k->field = value; return 0; }

/* The index of name among n names, -1 when absent. */
static int find(char (*names)[33], int n, const char *name)
{
	for (int i = 0; i < n; i++)
		if (!strncmp(names[i], name, 32)) return i;
	return -1;
}

/* Text written out ends with a zero byte, cut to size bytes. */
static void put(char *d, const char *s, int size)
{
	if (size > 0) snprintf(d, size, "%s", s);
}

/* The controller refuses the call: sets the error code and lists the alarm. */
static short refuse(Ctrl *k, short code)
{
	if (k->nalarm == 8) memmove(k->alarm, k->alarm + 1, 7 * sizeof(short)), k->nalarm--;
	k->alarm[k->nalarm++] = k->err = code;
	return -1;
}

/* Handles and the line */

short BscOpen(char *path, short mode)
{
	if (mode != 1 && mode != 2 && mode != 3 && mode != 4 && mode != 0x10 && mode != 0x100 && mode != 0x1000) return -1;
	for (short h = 0; h < 8; h++)
		if (!ctrl[h]) {
			ctrl[h] = calloc(1, sizeof(Ctrl));
			put(ctrl[h]->path, path, sizeof ctrl[h]->path);
			return h;
		}
	return -1;
}

short BscClose(short h)
{
	OPEN;
	for (int i = 0; i < k->nfile; i++) free(k->fdata[i]);
	free(k);
	ctrl[h] = NULL;
	return 0;
}
short BscEnforcedClose(short h) { return BscClose(h); }

static short line(short h, const char *ip)
{
	struct in_addr a;
	OPEN;
	if (ip && inet_pton(AF_INET, ip, &a) != 1) return -1;
	k->line = 1;
	return 0;
}
short BscSetEther(short h, char *ip, short mode, void *hWnd) { return line(h, ip); }
short BscSetEServer(short h, char *ip) { return line(h, ip); }
short BscSetEServerMode(short h, char *ip, short mode) { return line(h, ip); }
short BscSetCom(short h, short port, int baud, short parity, short clen, short stp) { return line(h, NULL); }
short BscSetCondBSC(short h, short timerA, short timerB, short rtyR, short rtyW) { OPEN; return 0; }

short BscConnect(short h)
{
	OPEN;
	if (!k->line) return -1;
	k->conn = 1;
	return 0;
}
short BscReConnect(short h) { return BscConnect(h); }
short BscDisConnect(short h) { OPEN; k->conn = 0; return 0; }
short BscIsRemoteMode(short h) { OPEN; return k->conn; }

/* Status, operation, errors and alarms */

short BscServoOn(short h) SET(servo, 1)
short BscServoOff(short h) SET(servo, 0)
short BscHoldOn(short h) SET(hold, 1)
short BscHoldOff(short h) SET(hold, 0)
short BscOPLock(short h) SET(oplock, 1)
short BscOPUnLock(short h) SET(oplock, 0)
short BscSetBreak(short h, short flg) SET(brk, flg != 0)
short BscSelStepCycle(short h) SET(cycle, 0)
short BscSelOneCycle(short h) SET(cycle, 1)
short BscSelLoopCycle(short h) SET(cycle, 2)
short BscSelectMode(short h, short mode)
{
	CONN;
	if (mode != 1 && mode != 2) return -1;
	k->play = mode == 2;
	return 0;
}

short BscIsServo(short h) { CONN; return k->servo; }
short BscIsHold(short h) { CONN; return k->hold; }
short BscIsPlayMode(short h) { CONN; return k->play; }
short BscIsTeachMode(short h) { CONN; return !k->play; }
short BscIsCycle(short h) { CONN; return k->cycle; }

short BscGetStatus(short h, short *d1, short *d2)
{
	CONN;
	*d1 = k->servo | k->hold << 1 | k->play << 2 | k->running << 3 | k->oplock << 4 | k->brk << 5;
	*d2 = k->cycle | (k->nalarm > 0) << 2 | (k->err != 0) << 3;
	return 0;
}

short BscMDSP(short h, char *text)
{
	CONN;
	printf("MDSP: %s\n", text);
	fflush(stdout);
	return 0;
}

short BscIsError(short h) { CONN; return k->err != 0; }
short BscIsErrorCode(short h) { CONN; return k->err; }
short BscGetError(short h) { CONN; return k->err; }
short BscGetError2(short h) { CONN; return k->err; }
short BscCancel(short h) SET(err, 0)
short BscReset(short h) { CONN; k->nalarm = k->err = 0; return 0; }
short BscIsAlarm(short h) { CONN; return k->nalarm > 0; }

/* The next alarm, oldest first; first starts over. */
static short readalarm(short h, short *data, char *s, int first)
{
	CONN;
	if (first) k->nextalarm = 0;
	if (k->nextalarm >= k->nalarm) return -1;
	*data = k->alarm[k->nextalarm++];
	if (s) put(s, alarmtext[*data], 33);
	return 0;
}
short BscGetFirstAlarm(short h, short *data) { return readalarm(h, data, NULL, 1); }
short BscGetNextAlarm(short h, short *data) { return readalarm(h, data, NULL, 0); }
short BscGetFirstAlarmS(short h, short *data, char *s) { return readalarm(h, data, s, 1); }
short BscGetNextAlarmS(short h, short *data, char *s) { return readalarm(h, data, s, 0); }
short BscReadAlarmS(short h, short *data, char *s)
{
	CONN;
	if (!k->nalarm) return -1;
	*data = k->alarm[k->nalarm - 1];
	put(s, alarmtext[*data], 33);
	return 0;
}

/* Jobs, tasks and control groups */

short BscSelectJob(short h, char *name)
{
	CONN;
	put(k->job, name, 33);
	k->jobline = 0;
	return 0;
}
short BscIsJobName(short h, char *name, short size) { CONN; put(name, k->job, size); return 0; }
short BscSetLineNumber(short h, short line) SET(jobline, line)
short BscIsJobLine(short h) { CONN; return k->jobline; }
short BscIsJobStep(short h) { CONN; return k->jobline; }

short BscStartJob(short h)
{
	CONN;
	if (!k->servo) return refuse(k, 1);
	if (!k->job[0]) return refuse(k, 2);
	k->running = 1;
	return 0;
}
short BscContinueJob(short h)
{
	CONN;
	if (!k->job[0]) return refuse(k, 2);
	k->running = 1;
	return 0;
}
short BscReStartJob(short h)
{
	CONN;
	k->jobline = 0;
	return BscStartJob(h);
}
short BscJobWait(short h, short time)
{
	CONN;
	if (!k->running) return -1;
	k->running = 0;
	return 0;
}

short BscSetMasterJob(short h)
{
	CONN;
	if (!k->job[0]) return refuse(k, 2);
	strcpy(k->master[k->task], k->job);
	return 0;
}
/* The master job of the next task that has one; first starts over. */
static short master(short h, char *name, short size, int first)
{
	CONN;
	if (first) k->nextmaster = 0;
	while (k->nextmaster < 16 && !k->master[k->nextmaster][0]) k->nextmaster++;
	if (k->nextmaster == 16) return -1;
	put(name, k->master[k->nextmaster++], size);
	return 0;
}
short BscFindFirstMaster(short h, char *name, short size) { return master(h, name, size, 1); }
short BscFindNextMaster(short h, char *name, short size) { return master(h, name, size, 0); }

/* The controller's file of job name, -1 when it has none. */
static int jobfile(Ctrl *k, const char *name)
{
	char file[40];
	snprintf(file, sizeof file, "%s.JBI", name);
	return find(k->fname, k->nfile, file);
}
short BscDeleteJob(short h)
{
	CONN;
	int i = jobfile(k, k->job);
	if (i < 0) return refuse(k, 3);
	free(k->fdata[i]);
	k->nfile--;
	memmove(k->fname + i, k->fname + i + 1, (k->nfile - i) * sizeof k->fname[0]);
	memmove(k->fdata + i, k->fdata + i + 1, (k->nfile - i) * sizeof k->fdata[0]);
	memmove(k->fsize + i, k->fsize + i + 1, (k->nfile - i) * sizeof k->fsize[0]);
	k->fdata[k->nfile] = NULL;
	k->job[0] = 0;
	return 0;
}
short BscConvertJobP2R(short h, char *name, char *frame) { CONN; return jobfile(k, name) < 0 ? refuse(k, 3) : 0; }
short BscConvertJobR2P(short h, char *name, short cv_type, char *var_no) { CONN; return jobfile(k, name) < 0 ? refuse(k, 3) : 0; }

short BscChangeTask(short h, short task)
{
	CONN;
	if (task < 0 || task > 15) return -1;
	k->task = task;
	return 0;
}
short BscIsTaskInf(short h) { CONN; return k->task; }
short BscIsTaskInfDx(short h) { CONN; return k->task; }
short BscIsTaskInfXrc(short h) { CONN; return k->task; }

short BscSetCtrlGroup(short h, short group) SET(group, group)
short BscIsCtrlGroup(short h) { CONN; return k->group; }
short BscGetCtrlGroup(short h, short *group, short *task)
{
	CONN;
	*group = k->group;
	*task = k->task;
	return 0;
}
short BscSetCtrlGroupDx(short h, int rob, int stat)
{
	CONN;
	k->robgroup = rob;
	k->statgroup = stat;
	return 0;
}
short BscSetCtrlGroupXrc(short h, short rob, short stat) { return BscSetCtrlGroupDx(h, rob, stat); }
short BscIsCtrlGroupDx(short h, int *rob, int *stat)
{
	CONN;
	*rob = k->robgroup;
	*stat = k->statgroup;
	return 0;
}
short BscIsCtrlGroupXrc(short h, short *rob, short *stat)
{
	CONN;
	*rob = k->robgroup;
	*stat = k->statgroup;
	return 0;
}
short BscGetCtrlGroupDx(short h, int *rob, int *stat, short *task) { CONN; *task = k->task; return BscIsCtrlGroupDx(h, rob, stat); }
short BscGetCtrlGroupXrc(short h, short *rob, short *stat, short *task) { CONN; *task = k->task; return BscIsCtrlGroupXrc(h, rob, stat); }

/* Motion, positions and user frames */

/* Moves to p (or by p where rel is set) over n axes, keeping rconf where r points to one. */
static short move(short h, double *p, int n, int rel, int *r, short tool)
{
	CONN;
	if (!k->servo) return refuse(k, 1);
	for (int i = 0; i < n; i++) k->pos[i] = rel ? k->pos[i] + p[i] : p[i];
	if (r) k->rconf = *r;
	k->tool = tool;
	return 0;
}
short BscMov(short h, char *movtype, char *vtype, double spd, char *frame, short rconf, short toolno, double *p) { int r = rconf; return move(h, p, 12, 0, &r, toolno); }
short BscMovEx(short h, char *movtype, char *vtype, double spd, char *frame, int rconf, short toolno, double *p, short n) { return move(h, p, n, 0, &rconf, toolno); }
short BscMovEx2(short h, short ctype, char *movtype, char *vtype, double spd, char *frame, int rconf, short toolno, double *p, short n) { return move(h, p, n, 0, &rconf, toolno); }
short BscMovj(short h, double spd, char *frame, short rconf, short toolno, double *p) { int r = rconf; return move(h, p, 12, 0, &r, toolno); }
short BscMovjEx(short h, double spd, char *frame, int rconf, short toolno, double *p, short n) { return move(h, p, n, 0, &rconf, toolno); }
short BscMovl(short h, char *vtype, double spd, char *frame, short rconf, short toolno, double *p) { int r = rconf; return move(h, p, 12, 0, &r, toolno); }
short BscMovlEx(short h, char *vtype, double spd, char *frame, int rconf, short toolno, double *p, short n) { return move(h, p, n, 0, &rconf, toolno); }
short BscPMov(short h, char *movtype, char *vtype, double spd, short toolno, double *p) { return move(h, p, 12, 0, NULL, toolno); }
short BscPMovEx(short h, char *movtype, char *vtype, double spd, short toolno, double *p, short n) { return move(h, p, n, 0, NULL, toolno); }
short BscPMovj(short h, double spd, short toolno, double *p) { return move(h, p, 12, 0, NULL, toolno); }
short BscPMovjEx(short h, double spd, short toolno, double *p, short n) { return move(h, p, n, 0, NULL, toolno); }
short BscPMovl(short h, char *vtype, double spd, short toolno, double *p) { return move(h, p, 12, 0, NULL, toolno); }
short BscPMovlEx(short h, char *vtype, double spd, short toolno, double *p, short n) { return move(h, p, n, 0, NULL, toolno); }
short BscImov(short h, char *vtype, double spd, char *frame, short toolno, double *p) { return move(h, p, 12, 1, NULL, toolno); }
short BscImovEx(short h, char *vtype, double spd, char *frame, short toolno, double *p, short n) { return move(h, p, n, 1, NULL, toolno); }
short BscImovEx2(short h, short ctype, char *vtype, double spd, char *frame, short toolno, double *p, short n) { return move(h, p, n, 1, NULL, toolno); }

short BscGetPulsePos(short h, double *p) { CONN; memcpy(p, k->pos, sizeof k->pos); return 0; }
short BscIsLoc(short h, short ispulse, short *rconf, double *p) { CONN; *rconf = k->rconf; return BscGetPulsePos(h, p); }
short BscIsRobotPos(short h, char *frame, short isex, short *rconf, short *toolno, double *p) { CONN; *rconf = k->rconf; *toolno = k->tool; return BscGetPulsePos(h, p); }
short BscGetCartPos(short h, char *frame, short isex, int *rconf, short *toolno, double *p) { CONN; *rconf = k->rconf; *toolno = k->tool; return BscGetPulsePos(h, p); }

short BscPutUFrame(short h, char *name, double *p)
{
	CONN;
	int i = find(k->framename, k->nframe, name);
	if (i < 0 && k->nframe == 8) return -1;
	if (i < 0) put(k->framename[i = k->nframe++], name, 33);
	memcpy(k->frame[i], p, sizeof k->frame[i]);
	return 0;
}
short BscPutUFrameEx2(short h, short ctype, char *name, double *p) { return BscPutUFrame(h, name, p); }
short BscGetUFrame(short h, char *name, double *p)
{
	CONN;
	int i = find(k->framename, k->nframe, name);
	if (i < 0) return refuse(k, 3);
	memcpy(p, k->frame[i], sizeof k->frame[i]);
	return 0;
}

/* Variables, I/O and data exchange (DCI) */

/* Puts n values (types 0..3: one) and s, where given, into a variable when n > 0; else gets
 * them, 12 values or, where axis points to a place for their count, as many as were put. */
static short var(short h, short type, short varno, double *p, char *s, short n, short *axis)
{
	CONN;
	if (type < 0 || type > 7 || varno < 0 || varno > 99) return -1;
	Var *v = &k->var[type][varno];
	if (n > 0) v->n = n;
	if (axis) *axis = v->n;
	int size = (type < 4 ? 1 : n > 0 || axis ? v->n : 12) * sizeof(double);
	if (n > 0) memcpy(v->p, p, size); else memcpy(p, v->p, size);
	if (s) n > 0 ? put(v->s, s, 33) : put(s, v->s, 33);
	return 0;
}
short BscPutVarData(short h, short type, short varno, double *p) { return var(h, type, varno, p, NULL, 12, NULL); }
short BscPutVarData2(short h, short type, short varno, double *p, short n) { return var(h, type, varno, p, NULL, n, NULL); }
short BscPutVarDataEx(short h, short type, short varno, double *p, char *s, short n) { return var(h, type, varno, p, s, n, NULL); }
short BscHostPutVarData(short h, short type, short varno, double *p, char *s) { return var(h, type, varno, p, s, 12, NULL); }
short BscGetVarData(short h, short type, short varno, double *p) { return var(h, type, varno, p, NULL, 0, NULL); }
short BscGetVarData2(short h, short type, short varno, double *p) { return var(h, type, varno, p, NULL, 0, NULL); }
short BscGetVarDataEx(short h, short type, short varno, double *p, char *s, short *n) { return var(h, type, varno, p, s, 0, n); }
short BscHostGetVarData(short h, short type, short varno, double *p, char *s) { return var(h, type, varno, p, s, 0, NULL); }
static short vars(short h, short type, short varno, short num, double *p, short n)
{
	for (int i = 0; i < num; i++)
		if (var(h, type, varno + i, p + i * (type < 4 ? 1 : 12), NULL, n, NULL)) return -1;
	return 0;
}
short BscHostPutVarDataM(short h, short type, short varno, short num, double *p) { return vars(h, type, varno, num, p, 12); }
short BscHostGetVarDataM(short h, short type, short varno, short num, double *p) { return vars(h, type, varno, num, p, 0); }

static short io(short h, int start, short num, short *stat, int write)
{
	CONN;
	if (start < 0 || num < 0 || start + num > 65536) return -1;
	memcpy(write ? k->io + start : stat, write ? stat : k->io + start, num * sizeof(short));
	return 0;
}
short BscReadIO(short h, short start, short num, short *stat) { return io(h, start, num, stat, 0); }
short BscReadIO2(short h, int start, short num, short *stat) { return io(h, start, num, stat, 0); }
short BscWriteIO(short h, short start, short num, short *stat) { return io(h, start, num, stat, 1); }
short BscWriteIO2(short h, int start, short num, short *stat) { return io(h, start, num, stat, 1); }

static short dciput(short h, short type, int rconf, double *p, char *s, short n)
{
	CONN;
	Dci *d = &k->out;
	d->full = 1, d->type = type, d->rconf = rconf, d->v.n = n;
	memcpy(d->v.p, p, n * sizeof(double));
	put(d->v.s, s ? s : "", 33);
	return 0;
}
short BscDCIPutPos(short h, short type, short rconf, double *p) { return dciput(h, type, rconf, p, NULL, 12); }
short BscDCIPutPos2(short h, short type, short rconf, double *p, short n) { return dciput(h, type, rconf, p, NULL, n); }
short BscDCIPutVarData(short h, short type, short rconf, double *p, char *s) { return dciput(h, type, rconf, p, s, 12); }
short BscDCIPutVarDataEx(short h, short type, int rconf, double *p, char *s, short n) { return dciput(h, type, rconf, p, s, n); }

short BscDCILoadSaveOnce(short h)
{
	CONN;
	if (!k->out.full) return -1;
	k->in = k->out;
	k->out.full = 0;
	return 0;
}
short BscDCILoadSave(short h, short timec) { return BscDCILoadSaveOnce(h); }

static short dciget(short h, short *type, int *rconf, double *p, char *s, short *n)
{
	CONN;
	Dci *d = &k->in;
	if (!d->full) return -1;
	*type = d->type, *rconf = d->rconf;
	memcpy(p, d->v.p, d->v.n * sizeof(double));
	if (s) put(s, d->v.s, 33);
	if (n) *n = d->v.n;
	return 0;
}
short BscDCIGetPos(short h, short *type, short *rconf, double *p) { int r = 0; short ret = dciget(h, type, &r, p, NULL, NULL); *rconf = r; return ret; }
short BscDCIGetPos2(short h, short *type, short *rconf, double *p, short *n) { int r = 0; short ret = dciget(h, type, &r, p, NULL, n); *rconf = r; return ret; }
short BscDCIGetVarData(short h, short *type, short *rconf, double *p, char *s) { int r = 0; short ret = dciget(h, type, &r, p, s, NULL); *rconf = r; return ret; }
short BscDCIGetVarDataEx(short h, short *type, int *rconf, double *p, char *s, short *n) { return dciget(h, type, rconf, p, s, n); }

/* Files and the raw line */

static int used(Ctrl *k)
{
	int n = 0;
	for (int i = 0; i < k->nfile; i++) n += k->fsize[i];
	return n;
}

/* Copies file name between the controller and the PC folder dir (BscOpen's path where NULL):
 * to the PC where up is set. A file of that name already at the other end is kept unless over. */
static short transfer(short h, char *name, char *dir, int over, int up)
{
	CONN;
	char pc[512];
	FILE *f;
	snprintf(pc, sizeof pc, "%s/%s", dir ? dir : k->path, name);
	int i = find(k->fname, k->nfile, name);
	if (up) {
		if (i < 0) return refuse(k, 3);
		if (!over && (f = fopen(pc, "rb"))) return fclose(f), refuse(k, 4);
		if (!(f = fopen(pc, "wb"))) return -1;
		fwrite(k->fdata[i], 1, k->fsize[i], f);
		return fclose(f);
	}
	if (i >= 0 && !over) return refuse(k, 4);
	if (!(f = fopen(pc, "rb"))) return refuse(k, 3);
	fseek(f, 0, SEEK_END);
	long size = ftell(f);
	if ((i < 0 && k->nfile == 16) || used(k) - (i < 0 ? 0 : k->fsize[i]) + size > 1 << 20) return fclose(f), -1;
	if (i < 0) put(k->fname[i = k->nfile++], name, 33);
	k->fdata[i] = realloc(k->fdata[i], size + 1);
	rewind(f);
	k->fsize[i] = fread(k->fdata[i], 1, size, f);
	return fclose(f);
}
short BscDownLoad(short h, char *name) { return transfer(h, name, NULL, 1, 0); }
short BscDownLoadEx(short h, char *name, char *src, int flg) { return transfer(h, name, src, flg, 0); }
short BscUpLoad(short h, char *name) { return transfer(h, name, NULL, 1, 1); }
short BscUpLoadEx(short h, char *name, char *des, int flg) { return transfer(h, name, des, flg, 1); }

static short nextfile(short h, char *name, short size, int first)
{
	CONN;
	if (first) k->nextfile = 0;
	if (k->nextfile >= k->nfile) return -1;
	put(name, k->fname[k->nextfile++], size);
	return 0;
}
short BscFindFirst(short h, char *name, short size) { return nextfile(h, name, size, 1); }
short BscFindNext(short h, char *name, short size) { return nextfile(h, name, size, 0); }
short BscDiskFreeSizeGet(short h, short dno, int *size) { CONN; *size = (1 << 20) - used(k); return 0; }

short BscPuts(short h, char *buf, short length)
{
	CONN;
	if (length < 0 || k->nraw + length > sizeof k->raw) return -1;
	memcpy(k->raw + k->nraw, buf, length);
	k->nraw += length;
	k->sent += length;
	return 0;
}
short BscInBytes(short h) { CONN; return k->nraw; }
short BscOutBytes(short h) { CONN; return k->sent; }
/* Takes up to size bytes that came back; returns their count. */
static int take(Ctrl *k, char *buf, int size)
{
	int n = size < k->nraw ? size : k->nraw;
	memcpy(buf, k->raw, n);
	memmove(k->raw, k->raw + n, k->nraw -= n);
	return n;
}
short BscGets(short h, char *buf, short bsize, short *n) { CONN; *n = take(k, buf, bsize); return 0; }
short BscCommand(short h, char *hbuf, char *dbuf, short forever) { return BscPuts(h, hbuf, strlen(hbuf)) || BscPuts(h, dbuf, strlen(dbuf)) ? -1 : 0; }
short BscStatus(short h, char *hpt, char *dpt, unsigned short sz, char *rbuf)
{
	CONN;
	return BscCommand(h, hpt, dpt, 0) ? -1 : take(k, rbuf, sz);
}
