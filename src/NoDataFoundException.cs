using System;

/// Thrown when no saved profile of that name can be read.
public class NoDataFoundException : Exception {
}
