using System;

/// Thrown when a profile of that name already exists.
public class ExistingUserException : Exception {
}
