/*
 * Enumerates two kinds of trial limit: elapsed days or runtime minutes.
 */
namespace Licensing
{
    enum TrialLimitKind
    {
        Trial_Days,
        Runtime_Minutes
    }
}
