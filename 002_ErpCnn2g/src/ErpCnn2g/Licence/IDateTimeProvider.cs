/*
 * Supplies the current DateTime through an interface method that implementations can replace.
 */
using System;

namespace ErpCnn2g.Licence
{
    internal interface IDateTimeProvider
    {
        DateTime Now();
    }
}
