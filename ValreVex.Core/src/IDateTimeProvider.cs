/*
 * Supplies the current time through one property, so implementations decide what Now returns.
 */
using System;

namespace ValreVex.Core
{
    public interface IDateTimeProvider
    {
        DateTime Now
        {
            get;
        }
    }
}
