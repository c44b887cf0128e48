namespace Ralvorix.Service.Domain.Enums
{
    public enum PrerequisiteResultStatus
    {
        /// <summary>
        /// Negative values mark states with no result yet. Zero means success and positive values
        /// mean failure.
        /// </summary>
        Skip = -2,
        ToDo = -1,
        Success = 0,
        Failure = 1,
        DependencyFailure = 2
    }
}
