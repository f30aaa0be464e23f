/* Stand-in for the maker's native SDC classifier (SDC_API_x64.dll), a trained point-cloud
 * classifier that can't be had here. In place of classification it applies a plain rule: the
 * candidate classes, in the order added (Residue alone when none was added), split the cloud's
 * z range into that many equal bands, lowest first, and each point goes to its band's class. */
#include <stdlib.h>
#include "sde_api.h"

#define SDC_MAX_CLASSES 6

typedef struct
{
    int64_t kindClasses; /* how many class numbers this kind has, counted from 0 */
    int64_t count;
    int64_t classes[SDC_MAX_CLASSES];
} sdc_classifier;

typedef void (*sdc_output_cb)(int64_t type, void *cloud, void *userData);
typedef void (*sdc_progress_cb)(double progress, void *userData);

int64_t sdc_GetAPIVersion(void)
{
    return 102;
}

int64_t sdc_GetAdvancedLibraryVersion(const char **version)
{
    *version = "1.2.0.17";
    return SDE_OK;
}

static int64_t create(void **classifier, int64_t kindClasses)
{
    sdc_classifier *c = calloc(1, sizeof(sdc_classifier));
    if (c == NULL)
        return SDE_OUT_OF_MEMORY;
    c->kindClasses = kindClasses;
    *classifier = c;
    return SDE_OK;
}

static int64_t add_class(sdc_classifier *c, int64_t classType)
{
    if (c == NULL)
        return SDE_NULL_HANDLE;
    if (classType < 0 || classType >= c->kindClasses)
        return SDE_INVALID_ARGUMENT;
    for (int64_t i = 0; i < c->count; i++)
        if (c->classes[i] == classType)
            return SDE_OK;
    c->classes[c->count++] = classType;
    return SDE_OK;
}

int64_t sdc_classifierOutdoor_Create(void **classifier) { return create(classifier, 6); }
int64_t sdc_classifierIndoor_Create(void **classifier) { return create(classifier, 5); }
int64_t sdc_classifierTunnel_Create(void **classifier) { return create(classifier, 3); }

int64_t sdc_classifierOutdoor_AddClass(void *classifier, int64_t classType) { return add_class(classifier, classType); }
int64_t sdc_classifierIndoor_AddClass(void *classifier, int64_t classType) { return add_class(classifier, classType); }
int64_t sdc_classifierTunnel_AddClass(void *classifier, int64_t classType) { return add_class(classifier, classType); }

int64_t sdc_classifier_AutoClassifyCloud(void *classifier, void *cloud, sdc_output_cb cbOutput, void *userDataOutput,
                                         sdc_progress_cb cb, void *userData)
{
    sdc_classifier *c = classifier;
    sde_cloud *in = cloud;
    if (c == NULL || in == NULL)
        return SDE_NULL_HANDLE;
    if (cbOutput == NULL)
        return SDE_INVALID_ARGUMENT;

    static const int64_t residue[1] = { 0 };
    const int64_t *classes = c->count > 0 ? c->classes : residue;
    int64_t bands = c->count > 0 ? c->count : 1;

    double zmin = 0, zmax = 0;
    for (int64_t i = 0; i < in->count; i++)
    {
        if (i == 0 || in->z[i] < zmin)
            zmin = in->z[i];
        if (i == 0 || in->z[i] > zmax)
            zmax = in->z[i];
    }

    /* band[i] is point i's band; x, y and z hold one group's coordinates at a time. One byte more
     * keeps an empty cloud from reading as out of memory. */
    int64_t *band = malloc((size_t)in->count * sizeof(int64_t) + 1);
    double *x = malloc((size_t)in->count * 3 * sizeof(double) + 1);
    int64_t result = band != NULL && x != NULL ? SDE_OK : SDE_OUT_OF_MEMORY;
    for (int64_t i = 0; result == SDE_OK && i < in->count; i++)
    {
        double z = in->z[i];
        band[i] = z >= zmax ? bands - 1 : (int64_t)((z - zmin) / (zmax - zmin) * bands);
        if (band[i] >= bands)
            band[i] = bands - 1;
    }

    int64_t done = 0;
    for (int64_t b = 0; result == SDE_OK && b < bands; b++)
    {
        double *y = x + in->count, *z = y + in->count;
        int64_t n = 0;
        for (int64_t i = 0; i < in->count; i++)
        {
            if (band[i] != b)
                continue;
            x[n] = in->x[i];
            y[n] = in->y[i];
            z[n] = in->z[i];
            n++;
        }
        if (n == 0)
            continue;
        void *group;
        result = sde_cloud_Create(&group, x, y, z, n);
        if (result != SDE_OK)
            break;
        cbOutput(classes[b], group, userDataOutput);
        done += n;
        if (cb != NULL)
            cb((double)done / (double)in->count, userData);
    }
    free(band);
    free(x);
    return result;
}

int64_t sdc_classifier_Delete(void **classifier)
{
    if (classifier == NULL || *classifier == NULL)
        return SDE_NULL_HANDLE;
    free(*classifier);
    *classifier = NULL;
    return SDE_OK;
}
