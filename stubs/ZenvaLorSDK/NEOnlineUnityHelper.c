/* Stands in for the publisher SDK's native helper library (NEOnlineUnityHelper). Every export hands
   its name and string arguments (numbers as decimal text; the context pointer is dropped) to the one
   managed handler registered with SetManagedHandler, which does the work. Returned strings are
   allocated by the handler with malloc and are freed here or by the caller's marshaller. */
#include <stdio.h>

#define EXPORT __attribute__((visibility("default")))

void free(void *p);

typedef char *(*handler_t)(const char *name, int argc, const char **argv);
static handler_t g_handler;

EXPORT void SetManagedHandler(handler_t handler) { g_handler = handler; }

static char *call(const char *name, int argc, const char **argv) { return g_handler ? g_handler(name, argc, argv) : 0; }
static void call_void(const char *name, int argc, const char **argv) { free(call(name, argc, argv)); }
#define ARGS(...) (sizeof((const char *[]){__VA_ARGS__}) / sizeof(const char *)), (const char *[]){__VA_ARGS__}
#define NUM(buf, v) char buf[16]; snprintf(buf, sizeof buf, "%d", v)

EXPORT void exit(void *ctx, const char *go, const char *listener) { call_void("exit", ARGS(go, listener)); }
EXPORT void login(void *ctx, const char *customParams) { call_void("login", ARGS(customParams)); }
EXPORT void logout(void *ctx, const char *customParams) { call_void("logout", ARGS(customParams)); }
EXPORT void setLoginListener(void *ctx, const char *go, const char *listener) { call_void("setLoginListener", ARGS(go, listener)); }
EXPORT void setRoleData(void *ctx, const char *roleId, const char *roleName, const char *roleLevel, const char *zoneId, const char *zoneName) { call_void("setRoleData", ARGS(roleId, roleName, roleLevel, zoneId, zoneName)); }
EXPORT void setData(void *ctx, const char *key, const char *value) { call_void("setData", ARGS(key, value)); }
EXPORT char *getData(void *ctx, const char *key, const char *value) { return call("getData", ARGS(key, value)); }

EXPORT void purchase(void *ctx, const char *go, int unitPrice, const char *productId, const char *currencyType, const char *unitName, int count, const char *callBackInfo, const char *callBackUrl, const char *listener)
{
	NUM(p, unitPrice); NUM(c, count);
	call_void("purchase", ARGS(go, p, productId, currencyType, unitName, c, callBackInfo, callBackUrl, listener));
}
