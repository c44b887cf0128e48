/*
 * Collects one scan's output as containers, target error strings and Error objects. The lists
 * start empty and cannot be replaced, only filled.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Intune;

public class IntuneV2ScanResult
{
    private readonly List<IntuneContainer> containers = new();
    private readonly List<string> scanningTargetErrors = new();
    private readonly List<Error> errors = new();

    public List<IntuneContainer> Containers => containers;
    public List<string> ScanningTargetErrors => scanningTargetErrors;
    public List<Error> Errors => errors;
}
