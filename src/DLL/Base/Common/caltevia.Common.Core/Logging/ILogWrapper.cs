/*
 * Defines a logger contract that reports an exception as an error.
 */
using System;

namespace caltevia.Common.Core.Logging;

public interface ILogWrapper
{
    void Error(Exception ex);
}
