/* Stand-in for the maker's native SDE library (SDE_API_x64.dll), which can't be had here:
 * creates a cloud from coordinates, tells its point count and deletes it. */
#include <stdlib.h>
#include <string.h>
#include "sde_api.h"

int64_t sde_cloud_Create(void **cloud, const double *x, const double *y, const double *z, int64_t count)
{
    if (cloud == NULL || count < 0 || (count > 0 && (x == NULL || y == NULL || z == NULL)))
        return SDE_INVALID_ARGUMENT;
    size_t bytes = (size_t)count * sizeof(double);
    sde_cloud *c = malloc(sizeof(sde_cloud) + 3 * bytes);
    if (c == NULL)
        return SDE_OUT_OF_MEMORY;
    c->count = count;
    c->x = (double *)(c + 1);
    c->y = c->x + count;
    c->z = c->y + count;
    if (count > 0)
    {
        memcpy(c->x, x, bytes);
        memcpy(c->y, y, bytes);
        memcpy(c->z, z, bytes);
    }
    *cloud = c;
    return SDE_OK;
}

int64_t sde_cloud_GetPointCount(void *cloud, int64_t *count)
{
    if (cloud == NULL)
        return SDE_NULL_HANDLE;
    *count = ((sde_cloud *)cloud)->count;
    return SDE_OK;
}

int64_t sde_cloud_Delete(void **cloud)
{
    if (cloud == NULL || *cloud == NULL)
        return SDE_NULL_HANDLE;
    free(*cloud);
    *cloud = NULL;
    return SDE_OK;
}
