/*
 * Lists Office releases, with Unknown first so it is the default value.
 */
namespace caltevia.Common.Core;

public enum OfficeVersion
{
    Unknown,

    Office2007,

    Office2010,

    Office2013,

    Office2016
}
