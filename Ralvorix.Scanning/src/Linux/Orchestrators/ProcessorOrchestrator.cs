/*
 * Collects processor data on Unix-like hosts by trying data-source commands in a fixed fallback
 * order and timing each scan. The two public entry points each run a private selector inside an
 * ExecutionChronometer, then mark a LinuxSectionInfo as scanned with its elapsed seconds and add
 * it to the caller's list when one is given. Physical processors follow an AIX path (prtconf, then
 * the SMT thread count from lsattr) or a chain of commands that starts with lscpu and ends with
 * machinfo. Processor details come from smbios on Solaris and from dmidecode elsewhere. The only
 * shared state is the injected command set.
 */
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Orchestrators;
using Ralvorix.Service.Domain.Enums;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Linux.Enums;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.ELinq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Scanning.Linux.Orchestrators
{
    /// <summary>
    /// Orchestrator for processor-related operations.
    /// </summary>
    public class ProcessorOrchestrator : IProcessorOrchestrator
    {
        private readonly IProcessorCommands _processorCommands;

        /// <summary>
        /// Constructor that receives the required commands via Dependency Injection
        /// </summary>
        /// <param name="processorCommands">Processor commands interface</param>
        public ProcessorOrchestrator(IProcessorCommands processorCommands)
        {
            // Failing at construction keeps every later method from having to handle a missing
            // command set.
            _processorCommands = processorCommands ?? throw new ArgumentNullException(nameof(processorCommands));
        }
        public List<LinuxPhysicalProcessor> GetPhysicalProcessorsInfo(IDataSource dataSource, bool isAix, List<LinuxSectionInfo> sectionInfos)
        {
            Logger.LogSection(LogSection.UNIXScanner, LogLevel.Information, "Processors");
            var lSectionInfo = new LinuxSectionInfo(LinuxSection.PhysicalProcessors, WaitTimeType.UnixProcessors);
            var chrono = new ExecutionChronometer();
            // Only the command work inside the lambda is timed; the log call above is outside the
            // measured span.
            var physicalProcessors = chrono.MeasureExecutionDuration(() =>
                isAix ? GetPhysicalProcessorsForAix(dataSource) : GetPhysicalProcessorsForOtherOs(dataSource));
            lSectionInfo.SectionScanned = true;
            lSectionInfo.SectionScanTime = chrono.GetElapsedTimeInSeconds();
            // A null list is allowed: the scan still runs and its result is returned, but no
            // section entry is recorded.
            sectionInfos?.Add(lSectionInfo);
            return physicalProcessors;
        }

        /// <summary>
        /// Processor scan
        /// </summary>
        /// <returns>List of processors</returns>
        private List<LinuxPhysicalProcessor> GetPhysicalProcessorsForOtherOs(IDataSource dataSource)
        {
            // Each later step runs only when every earlier one gave null or an empty list, so the
            // first non-empty result wins. If every command fails, the method can return null or
            // an empty list.
            var processors = _processorCommands.GetPhysicalProcessorsWithLscpu(dataSource);

            if (processors.IsNullOrEmpty())
            {
                processors = _processorCommands.GetPhysicalProcessorsWithCatProcCpuinfo(dataSource);
            }

            if (processors.IsNullOrEmpty())
            {
                processors = _processorCommands.GetPhysicalProcessorsWithSystctlHwNcpuHwModel(dataSource);
            }

            if (processors.IsNullOrEmpty())
            {
                processors = GetAndFilterPhysicalProcessorsWithPrtconf(dataSource);
            }


            if (processors.IsNullOrEmpty())
            {
                processors = _processorCommands.GetPhysicalProcessorsWithUsrContribBinMachinfo(dataSource);
            }

            return processors;
        }

        private List<LinuxPhysicalProcessor> GetPhysicalProcessorsForAix(IDataSource dataSource)
        {
            var processors = _processorCommands.GetAixPhysicalProcessorsWithPrtconf(dataSource);

            // When prtconf finds nothing, that null or empty result is returned as it is, and
            // lsattr is never run.
            if (processors.IsNullOrEmpty())
            {
                return processors;
            }

            // After we run the first command we use an additional one for AIX cause we have to multiply the value of this command by the number of threads gotten from the first command
            // |  NumberOfLogicalCores  | = processors.NumberOfPhysicalCores * AixSmtThreads
            var aixSmtThreads = _processorCommands.GetAixSmtThreadsWithLsattr(dataSource);
            foreach (var processor in processors)
            {
                processor.ThreadsPerPhysicalCore = aixSmtThreads;
                // The same host-wide SMT value is applied to every entry. For example, 4 physical
                // cores with an SMT value of 8 give 8 threads per core and 32 logical cores.
                processor.NumberOfLogicalCores = processor.NumberOfPhysicalCores * aixSmtThreads;
            }

            return processors;
        }

        private List<LinuxPhysicalProcessor> GetAndFilterPhysicalProcessorsWithPrtconf(IDataSource dataSource)
        {
            var processors = _processorCommands.GetPhysicalProcessorsWithPrtconf(dataSource);

            if (processors.IsNullOrEmpty())
            {
                processors = _processorCommands.GetPhysicalProcessorsWithUsrSbinPrtconf(dataSource);
            }

            // Only the first entry is checked and filled. Its model name comes from the
            // psrinfo-based lookup when prtconf left it empty.
            if (!processors.IsNullOrEmpty() && string.IsNullOrEmpty(processors[0].ModelName))
            {
                processors[0].ModelName = GetPhysicalProcessorModelName(dataSource);
            }

            // A result whose first entry has zero sockets, or still has no model name, becomes
            // null. The caller then treats it as empty and moves on to machinfo.
            if (!processors.IsNullOrEmpty() && (processors[0].Sockets == 0 || string.IsNullOrEmpty(processors[0].ModelName)))
            {
                processors = null;
            }

            return processors;
        }

        private string GetPhysicalProcessorModelName(IDataSource dataSource)
        {
            string modelName = _processorCommands.GetPhysicalProcessorModelNameWithPsrinfoPv(dataSource);
            // The second psrinfo variant runs only when the first one gives null or empty text;
            // the returned name may still be empty.
            if (string.IsNullOrEmpty(modelName))
            {
                {
                    modelName = _processorCommands.GetPhysicalProcessorModelNameWithUsrSbinPsrinfoPv(dataSource);
                }
            }

            return modelName;
        }

        public List<LinuxProcessor> GetProcessorsInfo(IDataSource dataSource, bool isSolaris, SmbiosCommandsInfo smbiosCommandsInfo, List<LinuxSectionInfo> sectionInfos)
        {
            Logger.LogSection(LogSection.UNIXScanner, LogLevel.Information, "Processors");

            // Without SMBIOS command info, the method returns an empty list at once, and no
            // section entry is timed or recorded.
            if (smbiosCommandsInfo == null)
            {
                return new List<LinuxProcessor>();
            }

            var lSectionInfo = new LinuxSectionInfo(LinuxSection.Processors, WaitTimeType.UnixProcessors);
            var chrono = new ExecutionChronometer();
            var processors = chrono.MeasureExecutionDuration(() => GetProcessorsForOtherOs(dataSource, isSolaris, smbiosCommandsInfo));
            lSectionInfo.SectionScanned = true;
            lSectionInfo.SectionScanTime = chrono.GetElapsedTimeInSeconds();
            sectionInfos?.Add(lSectionInfo);

            return processors;
        }

        private List<LinuxProcessor> GetProcessorsForOtherOs(IDataSource dataSource, bool isSolaris, SmbiosCommandsInfo smbiosCommandsInfo)
        {
            List<LinuxProcessor> processors;

            // The same smbiosCommandsInfo goes to either command; only the command chosen depends
            // on the Solaris flag.
            if (isSolaris)
            {
                processors = _processorCommands.GetProcessorWithSmbios(dataSource, smbiosCommandsInfo);
            }
            else
            {
                // get the processor versions with dmidecode command
                processors = _processorCommands.GetProcessorWithDmidecode(dataSource, smbiosCommandsInfo);
            }

            return processors;
        }
    }
}
