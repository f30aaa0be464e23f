/* Stand-in for the maker's native SDE library (SDE_API_x64.dll), which can't be had here:
 * a point cloud in native memory, shared with the SDC stand-in through this header. */
#ifndef SDE_API_H
#define SDE_API_H

#include <stdint.h>

/* Result codes, matched by Brimeto.Sde.SdeResult. */
#define SDE_OK 0
#define SDE_NULL_HANDLE 1
#define SDE_INVALID_ARGUMENT 2
#define SDE_OUT_OF_MEMORY 3

/* A cloud of count points; x, y and z point into the same allocation as the struct. */
typedef struct
{
    int64_t count;
    double *x;
    double *y;
    double *z;
} sde_cloud;

int64_t sde_cloud_Create(void **cloud, const double *x, const double *y, const double *z, int64_t count);
int64_t sde_cloud_GetPointCount(void *cloud, int64_t *count);
int64_t sde_cloud_Delete(void **cloud);

#endif
