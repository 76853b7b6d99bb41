/*
 * Converts a DateTime into a 32-bit unsigned UTC time value.
 */
using System;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1 
{
    public interface IUtcTimeService
    {
        uint GetUtcTime(DateTime time);
    }
}
