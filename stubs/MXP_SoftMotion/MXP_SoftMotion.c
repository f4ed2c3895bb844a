/*
 * Stand-in for MXP_SoftMotion.dll, the native motion kernel that part 002's Form1 drives
 * (a device: it is not rebuilt here). Built as libMXP_SoftMotion.so and mapped in for Mono by
 * the <dllmap> entries of 002_MXPA5VB2010/App.config; it also answers kernel32's Sleep.
 *
 * Only the functions Form1 declares, with the struct layouts of Form1.KernelStructsAndMonitor.cs.
 * Four simulated axes (group 0 holds all four). A move runs at its commanded velocity from the moment it is
 * accepted; the form's ramps are not modelled. The kernel keeps: its status, per axis power,
 * homed, motion state, position, velocity, digital I/O and errors, per block index the axis
 * and result of the command that last used it, and a parameter store keyed by
 * (slave, index, subindex), where slave n is axis n.
 */
#include <math.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

#define AXES 4
#define BLOCKS 1024
#define PARAMS 256
#define QUEUE 16
#define HOMING_SEARCH_S 0.1          /* time the homing search takes before the axis is referenced */
#define PARAM_FILE "MXP_SoftMotion.par"  /* where 0x1010:01 "save" keeps the parameters */

/* kernel status */
#define K_NONE 0
#define K_STOPPED 5
#define K_READY 7
#define K_RUNNING 8

/* function block error IDs */
#define ERR_NOT_RUNNING 0x0001       /* kernel not running */
#define ERR_AXIS_DISABLED 0x0002     /* axis not powered */
#define ERR_AXIS_ERROR_STOP 0x0003   /* axis in error stop */
#define ERR_BAD_AXIS 0x0004          /* no such axis */
#define ERR_NO_OBJECT 0x0602         /* parameter object does not exist */
/* axis error on a software limit (CiA 402 0x607D), with its drive alarm code */
#define AXIS_ERR_SW_LIMIT 0x0151
#define ALARM_SW_LIMIT 0x0034

enum { ST_DISABLED, ST_STANDSTILL, ST_HOMING, ST_DISCRETE, ST_CONTINUOUS, ST_SYNCHRONIZED, ST_STOPPING, ST_ERRORSTOP };

typedef struct { uint32_t uiAxisNo, uiMotionBlockIndex; } Axis;

typedef struct { Axis AxisRef; int32_t byEnable; uint8_t byPositive, byNegative; } Power_In;
typedef struct { Axis AxisRef; uint8_t byExecute; } Exec_In;   /* Reset_In and every Read*_In */
typedef struct { Axis AxisRef; uint8_t ucExecute; float fDeceleration, fJerk; } Stop_In;
typedef struct { Axis AxisRef; uint8_t byExecute; float sngPosition; uint16_t usBufferedMode; } Home_In;
typedef struct { Axis AxisRef; uint8_t ucExecute; uint16_t ucReserved; float fDeceleration, fJerk; uint16_t usAxesGroup; } GroupStop_In;
typedef struct { Axis AxisRef; uint8_t ucExecute; float fPosition, fVelocity, fAcceleration, fDeceleration, fJerk; uint8_t usBufferedMode, usDirection; } Absolute_In;
typedef struct { Axis AxisRef; uint8_t ucExecute; float fDistance, fVelocity, fAcceleration, fDeceleration, fJerk; uint8_t usBufferedMode; } Relative_In;
typedef struct { Axis AxisRef; uint8_t byDone, byBusy, byActive, byCommandAborted, byError; uint16_t usErrorID; } Move_Out;
typedef struct { Axis AxisRef; uint8_t byExecute, byContinuousUpdate; float sngVelocity, sngAcceleration, sngDeceleration, sngJerk; uint32_t usDirection, usBufferedMode; } Velocity_In;
typedef struct { Axis AxisRef; uint8_t ucExecute; float fPositionX, fPositionY, fPositionZ, fPositionU, fVelocity, fAcceleration, fDeceleration, fJerk; uint16_t usBufferedMode, usAxesGroup; } LinearAbsolute_In;
typedef struct { Axis AxisRef; uint8_t byValid, byBusy, byError; uint16_t usErrorID; float value; } Value_Out;
typedef struct { uint8_t byValid, byBusy, byError; uint16_t usErrorID; uint32_t uiValue; } Digital_Out;
typedef struct { Axis AxisRef; uint8_t byValid, byBusy, byError; uint16_t usErrorID; uint8_t byHomeAbsSwitch, byLimitSwitchPos, byLimitSwitchNeg, bySimulation, byCommunicationReady, byReadyForPowerOn, byPowerOn, byIsHomed, byAxisWarning; } ReadAxisInfo_Out;
typedef struct { Axis AxisRef; uint8_t byValid, byBusy, byError; uint16_t usErrorID; uint8_t flag[8]; } ReadStatus_Out;
typedef struct { Axis AxisRef; uint8_t byValid, byBusy, byError; uint16_t usErrorID, usAxisErrorID, usAuxErrorID; } ReadAxisError_Out;
typedef struct { Axis AxisRef; uint16_t usSlaveAddr, usIndex, usSubIndex; uint32_t uiBufLen; } ReadParameter_In;
typedef struct { Axis AxisRef; uint16_t usSlaveAddr, usIndex, usSubIndex; uint32_t uiBufLen, uiData; } WriteParameter_In;
typedef struct { uint8_t byValid, byBusy, byError; uint16_t usErrorID; uint8_t ucData[100]; } ReadParameter_Out2;

typedef struct {
    int power, homed, state;
    double pos, vel;            /* position now; signed velocity of the running move */
    double from, to, t0, t1;    /* discrete move: from -> to between t0 and t1 */
    double home;                /* position set by the last homing */
    int block;                  /* block of the running move, or -1 */
    uint16_t axisErr, auxErr;
} AxisState;

typedef struct { int used; uint32_t axis; Move_Out out; uint8_t data[4]; uint8_t valid, error; uint16_t errid; } Block;
typedef struct { uint16_t slave, index, sub; uint32_t len, value; } Param;
typedef struct { uint32_t block; double target[AXES], vel; } Linear;

static int kernel;
static AxisState ax[AXES];
static Block blk[BLOCKS];
static Param par[PARAMS];
static int npar;
static Linear queue[QUEUE];
static int nqueue, linearRunning;
static double linFrom[AXES], linT0, linT1;

static double now(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec + ts.tv_nsec / 1e9;
}

static Block *block(uint32_t i) { return &blk[i % BLOCKS]; }

static Param *param(uint16_t slave, uint16_t index, uint16_t sub)
{
    for (int i = 0; i < npar; i++)
        if (par[i].slave == slave && par[i].index == index && par[i].sub == sub)
            return &par[i];
    return NULL;
}

/* software position limits, CiA 402 0x607D:01 (min) and :02 (max), each as the user wrote it */
static int limits(int a, double *min, double *max)
{
    Param *lo = param(a, 0x607D, 1), *hi = param(a, 0x607D, 2);
    *min = lo ? (int32_t)lo->value : -HUGE_VAL;
    *max = hi ? (int32_t)hi->value : HUGE_VAL;
    return lo || hi;
}

static void finish(int b, int aborted)
{
    if (b < 0) return;
    Move_Out *o = &blk[b].out;
    o->byBusy = o->byActive = 0;
    if (aborted) o->byCommandAborted = 1; else o->byDone = 1;
}

static int moving(int s) { return s == ST_DISCRETE || s == ST_CONTINUOUS || s == ST_SYNCHRONIZED; }

/* ends the axis's move: its block done or aborted, the axis in the given state */
static void halt(int a, int state, int aborted)
{
    finish(ax[a].block, aborted);
    ax[a].block = -1;
    ax[a].vel = 0;
    ax[a].state = state;
}

/* ends whatever moves the axis and leaves it in the given state; a linear move stops its
   whole group and drops the group's queue */
static void abortMotion(int a, int state)
{
    if (ax[a].state == ST_SYNCHRONIZED) {
        if (linearRunning) finish(queue[0].block, 1);
        for (int i = 1; i < nqueue; i++) finish(queue[i].block, 1);
        linearRunning = nqueue = 0;
        for (int i = 0; i < AXES; i++) if (ax[i].state == ST_SYNCHRONIZED) halt(i, ST_STANDSTILL, 0);
    }
    halt(a, state, moving(ax[a].state));
}

static void startLinear(double t);

/* brings every axis to time t */
static void advance(double t)
{
    double f = 0;
    if (linearRunning) {
        f = linT1 > linT0 ? (t - linT0) / (linT1 - linT0) : 1;
        if (f > 1) f = 1;
        for (int a = 0; a < AXES; a++)
            ax[a].pos = linFrom[a] + (queue[0].target[a] - linFrom[a]) * f;
    }
    for (int a = 0; a < AXES; a++) {
        AxisState *s = &ax[a];
        int reached = 0;
        if (s->state == ST_DISCRETE) {
            reached = t >= s->t1;
            s->pos = reached ? s->to : s->from + (s->to - s->from) * (t - s->t0) / (s->t1 - s->t0);
        } else if (s->state == ST_CONTINUOUS) {
            s->pos = s->from + s->vel * (t - s->t0);
        } else if (s->state == ST_HOMING && t >= s->t1) {
            s->pos = s->home;
            s->homed = 1;
            s->state = ST_STANDSTILL;
        }
        double min, max;
        if (moving(s->state) && limits(a, &min, &max) && (s->pos < min || s->pos > max)) {
            s->pos = s->pos < min ? min : max;
            abortMotion(a, ST_ERRORSTOP);
            s->axisErr = AXIS_ERR_SW_LIMIT;
            s->auxErr = ALARM_SW_LIMIT;
        } else if (reached) {
            halt(a, ST_STANDSTILL, 0);
        }
    }
    if (linearRunning && f >= 1) {
        for (int a = 0; a < AXES; a++) halt(a, ST_STANDSTILL, 0);
        finish(queue[0].block, 0);
        linearRunning = 0;
        memmove(queue, queue + 1, --nqueue * sizeof(Linear));
        startLinear(linT1);
        advance(t);
    }
}

static double tick(void)
{
    double t = now();
    advance(t);
    return t;
}

static void startLinear(double t)
{
    if (linearRunning || nqueue == 0) return;
    Linear *l = &queue[0];
    double d = 0;
    for (int a = 0; a < AXES; a++) {
        if (moving(ax[a].state)) halt(a, ST_STANDSTILL, 1);   /* single-axis moves give way */
        linFrom[a] = ax[a].pos;
        d += (l->target[a] - ax[a].pos) * (l->target[a] - ax[a].pos);
        ax[a].state = ST_SYNCHRONIZED;
        ax[a].block = -1;
    }
    linT0 = t;
    linT1 = t + (l->vel > 0 ? sqrt(d) / l->vel : 0);
    Move_Out *o = &block(l->block)->out;
    o->byBusy = o->byActive = 1;
    linearRunning = 1;
}

/* checks that a command may move the axis; on failure the block reports the error */
static int ready(uint32_t a, Block *b)
{
    uint16_t e = 0;
    if (kernel != K_RUNNING) e = ERR_NOT_RUNNING;
    else if (a >= AXES) e = ERR_BAD_AXIS;
    else if (ax[a].state == ST_ERRORSTOP) e = ERR_AXIS_ERROR_STOP;
    else if (!ax[a].power) e = ERR_AXIS_DISABLED;
    if (e) { b->out.byError = 1; b->out.usErrorID = e; }
    return !e;
}

static Block *command(Axis r)
{
    Block *b = block(r.uiMotionBlockIndex);
    memset(&b->out, 0, sizeof b->out);
    b->used = 1;
    b->axis = r.uiAxisNo;
    b->out.AxisRef = r;
    return b;
}

static void startMove(uint32_t a, uint32_t bi, double target, double vel, double t)
{
    AxisState *s = &ax[a];
    abortMotion(a, ST_DISCRETE);
    vel = fabs(vel);
    s->from = s->pos;
    s->to = target;
    s->t0 = t;
    s->t1 = t + (vel > 0 ? fabs(target - s->pos) / vel : 0);
    s->vel = target >= s->pos ? vel : -vel;
    s->block = bi % BLOCKS;
    blk[s->block].out.byBusy = blk[s->block].out.byActive = 1;
    advance(t);
}

static void saveParams(void)
{
    FILE *f = fopen(PARAM_FILE, "wb");
    if (!f) return;
    fwrite(&npar, sizeof npar, 1, f);
    fwrite(par, sizeof(Param), npar, f);
    fclose(f);
}

static void loadParams(void)
{
    FILE *f = fopen(PARAM_FILE, "rb");
    npar = 0;
    if (!f) return;
    if (fread(&npar, sizeof npar, 1, f) != 1 || npar < 0 || npar > PARAMS || fread(par, sizeof(Param), npar, f) != (size_t)npar)
        npar = 0;
    fclose(f);
}

/* ---- kernel ---- */

int32_t MXP_InitKernel(int64_t *status)
{
    memset(ax, 0, sizeof ax);
    memset(blk, 0, sizeof blk);
    for (int a = 0; a < AXES; a++) ax[a].block = -1;
    nqueue = linearRunning = 0;
    loadParams();
    kernel = K_READY;
    if (status) *status = kernel;
    return 0;
}

int32_t MXP_GetKernelStatus(void) { return kernel; }

int32_t MXP_RUN(void)
{
    if (kernel < K_STOPPED) return -1;
    kernel = K_RUNNING;
    return 0;
}

int32_t MXP_STOP(void)
{
    if (kernel < K_STOPPED) return -1;
    tick();
    for (int a = 0; a < AXES; a++) abortMotion(a, ax[a].state == ST_ERRORSTOP ? ST_ERRORSTOP : ax[a].power ? ST_STANDSTILL : ST_DISABLED);
    kernel = K_STOPPED;
    return 0;
}

int32_t MXP_Destroy(void)
{
    if (kernel < K_STOPPED) return -1;
    kernel = K_NONE;
    return 0;
}

void Sleep(int32_t ms) { if (ms > 0) usleep(ms * 1000); }

/* ---- commands ---- */

int32_t MXP_PowerCmd(Power_In *in)
{
    tick();
    uint32_t a = in->AxisRef.uiAxisNo;
    Block *b = command(in->AxisRef);
    if (kernel != K_RUNNING || a >= AXES) { b->out.byError = 1; b->out.usErrorID = kernel != K_RUNNING ? ERR_NOT_RUNNING : ERR_BAD_AXIS; return -1; }
    if (in->byEnable) {
        ax[a].power = 1;
        if (ax[a].state == ST_DISABLED) ax[a].state = ST_STANDSTILL;
    } else {
        ax[a].power = 0;
        abortMotion(a, ax[a].state == ST_ERRORSTOP ? ST_ERRORSTOP : ST_DISABLED);
    }
    b->out.byDone = 1;
    return 0;
}

int32_t MXP_ResetCmd(Exec_In *in)
{
    tick();
    uint32_t a = in->AxisRef.uiAxisNo;
    Block *b = command(in->AxisRef);
    if (kernel != K_RUNNING || a >= AXES) return -1;
    if (in->byExecute && ax[a].state == ST_ERRORSTOP) {
        ax[a].axisErr = ax[a].auxErr = 0;
        ax[a].state = ax[a].power ? ST_STANDSTILL : ST_DISABLED;
    }
    b->out.byDone = 1;
    return 0;
}

int32_t MXP_StopCmd(Stop_In *in)
{
    tick();
    uint32_t a = in->AxisRef.uiAxisNo;
    Block *b = command(in->AxisRef);
    if (!ready(a, b)) return -1;
    if (in->ucExecute) {
        abortMotion(a, ST_STOPPING);
    } else if (ax[a].state == ST_STOPPING) {
        ax[a].state = ST_STANDSTILL;
    }
    b->out.byDone = 1;
    return 0;
}

int32_t MXP_HomeCmd(Home_In *in)
{
    double t = tick();
    uint32_t a = in->AxisRef.uiAxisNo;
    if (!in->byExecute) return 0;
    Block *b = command(in->AxisRef);
    if (!ready(a, b)) return -1;
    abortMotion(a, ST_HOMING);
    ax[a].homed = 0;
    ax[a].home = in->sngPosition;
    ax[a].t1 = t + HOMING_SEARCH_S;
    b->out.byBusy = b->out.byActive = 1;
    return 0;
}

int32_t MXP_GroupStopCmd(GroupStop_In *in)
{
    tick();
    Block *b = command(in->AxisRef);
    if (kernel != K_RUNNING) return -1;
    if (in->usAxesGroup != 0) { b->out.byDone = 1; return 0; }   /* only group 0 has axes */
    if (in->ucExecute) {
        int sync[AXES];
        for (int a = 0; a < AXES; a++) sync[a] = ax[a].state == ST_SYNCHRONIZED;
        for (int a = 0; a < AXES; a++) if (sync[a]) abortMotion(a, ST_STOPPING);
    } else {
        for (int a = 0; a < AXES; a++) if (ax[a].state == ST_STOPPING) ax[a].state = ST_STANDSTILL;
    }
    b->out.byDone = 1;
    return 0;
}

int32_t MXP_MoveAbsoluteCmd(Absolute_In *in)
{
    double t = tick();
    if (!in->ucExecute) return 0;
    Block *b = command(in->AxisRef);
    if (!ready(in->AxisRef.uiAxisNo, b)) return -1;
    startMove(in->AxisRef.uiAxisNo, in->AxisRef.uiMotionBlockIndex, in->fPosition, in->fVelocity, t);
    return 0;
}

int32_t MXP_MoveRelativeCmd(Relative_In *in)
{
    double t = tick();
    if (!in->ucExecute) return 0;
    Block *b = command(in->AxisRef);
    if (!ready(in->AxisRef.uiAxisNo, b)) return -1;
    uint32_t a = in->AxisRef.uiAxisNo;
    startMove(a, in->AxisRef.uiMotionBlockIndex, ax[a].pos + in->fDistance, in->fVelocity, t);
    return 0;
}

int32_t MXP_MoveVelocityCmd(Velocity_In *in)
{
    double t = tick();
    if (!in->byExecute) return 0;
    Block *b = command(in->AxisRef);
    uint32_t a = in->AxisRef.uiAxisNo;
    if (!ready(a, b)) return -1;
    abortMotion(a, ST_CONTINUOUS);
    ax[a].from = ax[a].pos;
    ax[a].t0 = t;
    ax[a].vel = in->usDirection == 2 ? -fabsf(in->sngVelocity) : fabsf(in->sngVelocity);
    ax[a].block = in->AxisRef.uiMotionBlockIndex % BLOCKS;
    b->out.byBusy = b->out.byActive = 1;
    return 0;
}

int32_t MXP_MoveLinearAbsoluteCmd(LinearAbsolute_In *in)
{
    double t = tick();
    if (!in->ucExecute || in->usAxesGroup != 0) return in->ucExecute ? -1 : 0;
    uint32_t bi = in->AxisRef.uiMotionBlockIndex;
    for (int i = 0; i < nqueue; i++) if (queue[i].block == bi) return 0;   /* queued or running already */
    Block *b = command(in->AxisRef);
    for (uint32_t a = 0; a < AXES; a++) if (!ready(a, b)) return -1;
    if (nqueue == QUEUE) { b->out.byError = 1; return -1; }
    Linear *l = &queue[nqueue++];
    l->block = bi;
    l->target[0] = in->fPositionX; l->target[1] = in->fPositionY;
    l->target[2] = in->fPositionZ; l->target[3] = in->fPositionU;
    l->vel = fabsf(in->fVelocity);
    startLinear(t);
    return 0;
}

/* ---- reads: the command names the axis for a block, the result is taken when asked ---- */

static int32_t readCmd(Exec_In *in)
{
    tick();
    Block *b = block(in->AxisRef.uiMotionBlockIndex);
    b->used = in->byExecute != 0;
    b->axis = in->AxisRef.uiAxisNo;
    return kernel == K_RUNNING && b->axis < AXES ? 0 : -1;
}

int32_t MXP_ReadActualPositionCmd(Exec_In *in) { return readCmd(in); }
int32_t MXP_ReadActualVelocityCmd(Exec_In *in) { return readCmd(in); }
int32_t MXP_ReadActualTorqueCmd(Exec_In *in) { return readCmd(in); }
int32_t MXP_ReadDigitalInputCmd(Exec_In *in) { return readCmd(in); }
int32_t MXP_ReadDigitalOutputCmd(Exec_In *in) { return readCmd(in); }
int32_t MXP_ReadAxisInfoCmd(Exec_In *in) { return readCmd(in); }
int32_t MXP_ReadStatusCmd(Exec_In *in) { return readCmd(in); }
int32_t MXP_ReadAxisErrorCmd(Exec_In *in) { return readCmd(in); }

/* the axis a read block is enabled for, or -1 */
static int readAxis(uint32_t bi)
{
    tick();
    Block *b = block(bi);
    return kernel == K_RUNNING && b->used && b->axis < AXES ? (int)b->axis : -1;
}

static int32_t value(uint32_t bi, Value_Out *out, int what)
{
    int a = readAxis(bi);
    memset(out, 0, sizeof *out);
    out->AxisRef.uiAxisNo = block(bi)->axis;
    out->AxisRef.uiMotionBlockIndex = bi;
    if (a < 0) return -1;
    out->byValid = 1;
    /* torque: the simulated axes carry no load and move at constant velocity */
    out->value = what == 0 ? (float)ax[a].pos : what == 1 ? (float)ax[a].vel : 0.0f;
    return 0;
}

int32_t MXP_GetReadActualPositionOutParam(uint32_t bi, Value_Out *out) { return value(bi, out, 0); }
int32_t MXP_GetReadActualVelocityOutParam(uint32_t bi, Value_Out *out) { return value(bi, out, 1); }
int32_t MXP_GetReadActualTorqueOutParam(uint32_t bi, Value_Out *out) { return value(bi, out, 2); }

static int homeSwitch(int a) { return ax[a].homed && fabs(ax[a].pos - ax[a].home) < 0.5; }

static int limitHit(int a, int positive)
{
    double min, max;
    if (!limits(a, &min, &max)) return 0;
    return positive ? ax[a].pos >= max : ax[a].pos <= min;
}

/* CiA 402 0x60FD: bit 0 negative limit, bit 1 positive limit, bit 2 home switch */
int32_t MXP_GetReadDigitalInputOutParam(uint32_t bi, Digital_Out *out)
{
    int a = readAxis(bi);
    memset(out, 0, sizeof *out);
    if (a < 0) return -1;
    out->byValid = 1;
    out->uiValue = limitHit(a, 0) | limitHit(a, 1) << 1 | homeSwitch(a) << 2;
    return 0;
}

/* the outputs the user wrote to 0x60FE:01 of the axis's slave */
int32_t MXP_GetReadDigitalOutputOutParam(uint32_t bi, Digital_Out *out)
{
    int a = readAxis(bi);
    memset(out, 0, sizeof *out);
    if (a < 0) return -1;
    Param *p = param(a, 0x60FE, 1);
    out->byValid = 1;
    out->uiValue = p ? p->value : 0;
    return 0;
}

int32_t MXP_GetReadAxisInfoOutParam(uint32_t bi, ReadAxisInfo_Out *out)
{
    int a = readAxis(bi);
    memset(out, 0, sizeof *out);
    out->AxisRef.uiMotionBlockIndex = bi;
    if (a < 0) return -1;
    out->AxisRef.uiAxisNo = a;
    out->byValid = 1;
    out->byHomeAbsSwitch = homeSwitch(a);
    out->byLimitSwitchPos = limitHit(a, 1);
    out->byLimitSwitchNeg = limitHit(a, 0);
    out->bySimulation = 1;
    out->byCommunicationReady = 1;
    out->byReadyForPowerOn = ax[a].state != ST_ERRORSTOP;
    out->byPowerOn = ax[a].power;
    out->byIsHomed = ax[a].homed;
    return 0;
}

/* one flag, in the form's order: error stop, disabled, stopping, homing, standstill,
   discrete, continuous, synchronized */
int32_t MXP_GetReadStatusOutParam(uint32_t bi, ReadStatus_Out *out)
{
    static const int order[] = { ST_ERRORSTOP, ST_DISABLED, ST_STOPPING, ST_HOMING, ST_STANDSTILL, ST_DISCRETE, ST_CONTINUOUS, ST_SYNCHRONIZED };
    int a = readAxis(bi);
    memset(out, 0, sizeof *out);
    out->AxisRef.uiMotionBlockIndex = bi;
    if (a < 0) return -1;
    out->AxisRef.uiAxisNo = a;
    out->byValid = 1;
    for (int i = 0; i < 8; i++) out->flag[i] = ax[a].state == order[i];
    return 0;
}

int32_t MXP_GetReadAxisErrorOutParam(uint32_t bi, ReadAxisError_Out *out)
{
    int a = readAxis(bi);
    memset(out, 0, sizeof *out);
    out->AxisRef.uiMotionBlockIndex = bi;
    if (a < 0) return -1;
    out->AxisRef.uiAxisNo = a;
    out->byValid = 1;
    out->usAxisErrorID = ax[a].axisErr;
    out->usAuxErrorID = ax[a].auxErr;
    return 0;
}

int32_t MXP_GetMoveAbsoluteOutParam(uint32_t bi, Move_Out *out) { tick(); *out = block(bi)->out; return 0; }
int32_t MXP_GetMoveRelativeOutParam(uint32_t bi, Move_Out *out) { tick(); *out = block(bi)->out; return 0; }

/* ---- parameters ---- */

int32_t MXP_ET_ReadParameterCmd(ReadParameter_In *in)
{
    Block *b = block(in->AxisRef.uiMotionBlockIndex);
    Param *p = param(in->usSlaveAddr, in->usIndex, in->usSubIndex);
    uint32_t n = in->uiBufLen < 4 ? in->uiBufLen : 4;
    memset(b->data, 0, sizeof b->data);
    b->used = 1;
    b->valid = kernel == K_RUNNING && p != NULL;
    b->error = !b->valid;
    b->errid = kernel != K_RUNNING ? ERR_NOT_RUNNING : p ? 0 : ERR_NO_OBJECT;
    for (uint32_t i = 0; b->valid && i < n && i < p->len; i++)
        b->data[i] = (uint8_t)(p->value >> (8 * i));
    return b->error ? -1 : 0;
}

int32_t MXP_ET_GetReadParameterOutParam(uint32_t bi, ReadParameter_Out2 *out)
{
    Block *b = block(bi);
    memset(out, 0, sizeof *out);
    out->byValid = b->valid;
    out->byError = b->error;
    out->usErrorID = b->errid;
    memcpy(out->ucData, b->data, sizeof b->data);
    return 0;
}

int32_t MXP_ET_WriteParameterCmd(WriteParameter_In *in)
{
    if (kernel != K_RUNNING || in->uiBufLen == 0) return -1;
    uint32_t n = in->uiBufLen < 4 ? in->uiBufLen : 4;
    uint32_t v = n == 4 ? in->uiData : in->uiData & ((1u << (8 * n)) - 1);
    /* CiA 301 0x1010:01, "save" (0x65766173): store the parameters */
    if (in->usIndex == 0x1010 && in->usSubIndex == 1) {
        if (v != 0x65766173) return -1;
        saveParams();
        return 0;
    }
    Param *p = param(in->usSlaveAddr, in->usIndex, in->usSubIndex);
    if (!p) {
        if (npar == PARAMS) return -1;
        p = &par[npar++];
        p->slave = in->usSlaveAddr; p->index = in->usIndex; p->sub = in->usSubIndex;
    }
    p->len = n;
    p->value = v;
    tick();
    return 0;
}
