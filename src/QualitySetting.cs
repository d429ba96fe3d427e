/*
 * Reports high quality only with more than 180 MB graphics memory, more than 1024 MB system memory
 * and at least two processors.
 */
using UnityEngine;

public static class QualitySetting
{
    public static bool IsHighQuality
    {
        get
        {
            return (SystemInfo.graphicsMemorySize > 180
                && SystemInfo.systemMemorySize > 1024
                && SystemInfo.processorCount >= 2);
        }
    }
}
