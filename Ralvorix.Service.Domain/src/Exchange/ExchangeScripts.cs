/*
 * Holds PowerShell script texts, as string constants, that a host runs to inventory an Exchange
 * organization: servers, mailboxes and their statistics, databases, CAS mailboxes, groups, users,
 * access licenses, mobile devices and the throttling policy, plus domain controller and LDAP
 * lookups. Most full scripts share one frame. It silences errors and warnings, impersonates with
 * $credentials, opens and imports a Kerberos session to the local computer's Exchange PowerShell
 * endpoint, widens the view to the whole forest, writes its sections, and then disposes the
 * impersonation and removes the session in Finally. Constants suffixed 000 and 001 are fragments
 * meant to be joined in order into one script, and they reuse variables such as $Splitter and
 * $Servers that earlier text must define. GetExchangeData stands apart: it loads the management
 * snap-in in the current runspace instead of opening a remote session.
 */
namespace Ralvorix.Service.Domain.Exchange
{
    /// <summary>
    /// Script texts for collecting Exchange inventory. Every full script expects the host runspace
    /// to define $credentials and to load the [Ralvorix.PowerShell.Util] type before it runs. Every
    /// full script writes its results as sections, each led by an object with Name = 'Splitter'
    /// whose Title names the rows that follow. Readers split the output on that marker, so the
    /// Title strings are part of the output format and must not be renamed on one side only.
    /// </summary>
    public static class ExchangeScripts
    {
        /// <summary>
        /// Command-line suffix that lifts the cmdlet's default cap on returned objects. The spaces
        /// on both sides let it be concatenated between other script text without merging into
        /// neighbouring tokens. GetExchangeServerMailboxes000 stops right after 'Get-Mailbox
        /// -Server $Server.Name', so appending this suffix gives 'Get-Mailbox -Server $Server.Name
        /// -ResultSize Unlimited ', and GetExchangeServerMailboxes001 then closes the loop. A line
        /// break added to this text would end the command before the parameter, so the spacing here
        /// is part of how the joined script parses.
        /// </summary>
        public const string ResultSizeUnlimited = " -ResultSize Unlimited ";
        #region Exchange
        /// <summary>
        /// Resolves the full DNS host name of a domain controller for the computer's own domain.
        /// Win32_ComputerSystem supplies the local domain. Win32_NTDomain rows with a blank
        /// DomainControllerName are dropped, and each remaining controller name is expanded to a
        /// plain string. Select-Object attaches dnsforestname to that string as a note property,
        /// which is what lets the later where compare it to the local domain; the first match is
        /// kept. All backslashes are stripped before the DNS lookup, so '\\DC01' becomes 'DC01'.
        /// The script's only output is the Hostname of the resulting host entry.
        /// </summary>
        public const string GetConnectedDomainController = @"$localDomain = (Get-WmiObject Win32_ComputerSystem).Domain
                                                             $domainController = Get-WMIObject Win32_NTDomain | ?{![string]::IsNullOrWhiteSpace($_.DomainControllerName)} | select dnsforestname, domaincontrollername -ExpandProperty domaincontrollername | where dnsforestname -eq $localDomain | select-object -first 1
                                                             ([System.Net.Dns]::GetHostByName($domainController.Replace(""\"", """"))).Hostname";

        /// <summary>
        /// Performs the same lookup as GetConnectedDomainController with two steps swapped. Rows
        /// are filtered on dnsforestname equal to the local domain while they are still whole WMI
        /// objects, and only then reduced to the expanded DomainControllerName string. The
        /// comparison therefore does not depend on the note property that -ExpandProperty attaches,
        /// because it runs before that projection. As in the other text, every backslash is removed
        /// from the first surviving name before Dns.GetHostByName resolves it. The resolved
        /// Hostname is the single value written out.
        /// </summary>
        public const string GetConnectedDomainControllerFilterDnsForestNameFirst = @"$localDomain = (Get-WmiObject Win32_ComputerSystem).Domain
                                                             $domainController = Get-WMIObject Win32_NTDomain | ?{![string]::IsNullOrWhiteSpace($_.DomainControllerName)} | where dnsforestname -eq $localDomain | select dnsforestname, domaincontrollername -ExpandProperty domaincontrollername | select-object -first 1
                                                             ([System.Net.Dns]::GetHostByName($domainController.Replace(""\"", """"))).Hostname";

        /// <summary>
        /// Lists Exchange servers straight from Active Directory, without an Exchange session and
        /// without using $credentials. RootDSE gives the configuration naming context, and a
        /// DirectorySearcher rooted there finds objects whose category and class are both
        /// msExchExchangeServer. Each networkaddress value containing 'ncacn_ip_tcp' becomes one
        /// object with a single fqdn property, taken from the second colon-separated segment;
        /// 'ncacn_ip_tcp:mail1.example.local' yields 'mail1.example.local'. A server with several
        /// matching addresses adds several rows, and one with none adds nothing. No Splitter
        /// sections are written, only the list, and a garbage collection runs once per directory
        /// result.
        /// </summary>
        public const string GetExchangeServersFromLdap = @"#GetExchangeServersFromLdap
                                                        $oConfig = ([ADSI]""LDAP://RootDse"").configurationNamingContext
                                                        $oSearch =  New-Object System.DirectoryServices.DirectorySearcher([ADSI]""LDAP://$oConfig"")
                                                        $oSearch.Filter = ""(&(objectCategory=msExchExchangeServer)(objectClass=msExchExchangeServer))""
                                                        $results = $oSearch.FindAll();
                                                        $resultsTable = New-Object 'System.Collections.Generic.List[System.Object]';

                                                        ForEach ($item in $results ) {
                                                            [system.gc]::Collect()
                                                            $item.Properties.networkaddress | % {
                                                                if ($_ -match ""ncacn_ip_tcp"") {
                                                                    $obj = [PSCustomObject]@{
                                                                        'fqdn' = $_.split("":"")[1]
                                                                    }
                                                                    $resultsTable.add($obj)
                                                                }
                                                            }
                                                        }

                                                        $resultsTable";

        /// <summary>
        /// Reports the throttling policy that applies to the account named in $LsUserName, inside
        /// the shared frame. If Get-ThrottlingPolicyAssociation returns an association with a
        /// ThrottlingPolicyId, that policy is read. Otherwise the first policy whose
        /// ThrottlingPolicyScope is 'Global' is used. The result is written as a bare object with
        /// no Splitter section, and the catch blocks return a one-line message instead. The
        /// create-and-associate branch needs both $LsAutoFixThrottlingPolicy true and
        /// RCAMaxConcurrency below $LsRCAMaxThreshold, for example 20 under 40. With the flag set
        /// to $False as here, the policy is only read.
        /// </summary>
        public const string GetThrottlingPolicy = @"#GetThrottlingPolicy
        $OldErrorActionPreference = $ErrorActionPreference
        $OldWarningPreference = $WarningPreference
        $ErrorActionPreference = 0
        $WarningPreference = 0

        $Splitter = [PSCustomObject]@{ 
        Name = 'Splitter'
        Title = ''
        }

        Try
        {
            # Echo 'started simulating error to gain access after impersonation...'
            Try { $null = Get-ExchangeServer } Catch { }

            Try { $Impersonation = [Ralvorix.PowerShell.Util]::ImpersonateUser($credentials) } Catch { }

            $ComputerName = $env:COMPUTERNAME
            $ExchangeSession = New-PSSession -ConfigurationName Microsoft.Exchange -ConnectionUri http://$ComputerName/PowerShell/ -Authentication Kerberos -Credential $credentials
            Import-PSSession -Session $ExchangeSession -DisableNameChecking -AllowClobber | Out-Null 

            Try { Set-ADServerSettings –ViewEntireForest $True } Catch { }
        
            $LsAutoFixThrottlingPolicy = $False
            $LsRCAMaxThreshold = 40
            $LsThrottlingPolicyName = 'RalvorixThrottlingPolicy'


            $LsUserName = '@LSCREDENTIAL'
            $LsGlobalPolicyScopeName = 'Global'                     

            try
            {
                $ThrottlingPolicyAssociation = Get-ThrottlingPolicyAssociation -Identity $LsUserName
                If($ThrottlingPolicyAssociation -and $ThrottlingPolicyAssociation.ThrottlingPolicyId)
                {
                    try
                    {
                        $ActiveThrottlingPolicy = Get-ThrottlingPolicy -Identity $ThrottlingPolicyAssociation.ThrottlingPolicyId
                    }
                    Catch
                    {
                        Return ""Error getting throttling policy for user "" + $LsUserName + "": "" + $_.Exception.Message
                    }
                }
                Else
                {
                    try
                    {
                        $ActiveThrottlingPolicy = Get-ThrottlingPolicy | Where ThrottlingPolicyScope -eq $LsGlobalPolicyScopeName | Select-Object -First 1
                    }
                    Catch
                    {
                        Return ""Error getting global policy: "" + $_.Exception.Message
                    }
                }

                #These lines are to auto fix the permissions of throttling at the customer's... 
                #A bit intrusive... better to log it first and give manual support
                if($LsAutoFixThrottlingPolicy -and $ActiveThrottlingPolicy.RCAMaxConcurrency -lt $LsRCAMaxThreshold)
                {
                   ##current throttling policy isn't sufficient, get/create the LsNoThrottlingPolicy and associate it with the scanning user
                    $LsThrottlingPolicy = Get-ThrottlingPolicy $LsThrottlingPolicyName
                    if( ! $LsThrottlingPolicy)
                    {
                        try
                        {
                            $LsThrottlingPolicy = New-ThrottlingPolicy -Name $LsThrottlingPolicyName –IsServiceAccount:$true -RCAMaxConcurrency Unlimited -RcaMaxBurst unlimited -RcaRechargeRate unlimited -RcaCutoffBalance unlimited -EWSMaxConcurrency Unlimited -EWSMaxSubscriptions Unlimited -CPAMaxConcurrency Unlimited -EwsCutoffBalance Unlimited -EwsMaxBurst Unlimited -EwsRechargeRate Unlimited -DiscoveryMaxConcurrency Unlimited
                        }
                        Catch
                        {
                            Return ""Error creating policy "" + $LsThrottlingPolicyName + "": "" + $_.Exception.Message
                        }
                    }
                    try
                    {
                        Set-ThrottlingPolicyAssociation -Identity $LsUserName -ThrottlingPolicy $LsThrottlingPolicyName
                    }
                    Catch
                    {
                        Return ""Error associating policy "" + $LsThrottlingPolicyName + "" to user "" + $LsUserName + "": "" + $_.Exception.Message
                    }
                    $ActiveThrottlingPolicy = $LsThrottlingPolicy
                }
                $ActiveThrottlingPolicy
            }
            Catch
            {
                Return ""Error getting throttling policy assoicated to user "" + $LsUserName + "": "" + $_.Exception.Message
            }
            
        }
        Catch
        {
           Return $_.Exception.Message
        }
        Finally
        {
            If ($Impersonation -ne $Null) { $Impersonation.Dispose() }
            $ExchangeSession | Remove-PSSession
        }
        $ErrorActionPreference = $OldErrorActionPreference
        $WarningPreference = $OldWarningPreference
        ";
        public const string GetExchangeServers = @"#GetExchangeServers
        $OldErrorActionPreference = $ErrorActionPreference
        $OldWarningPreference = $WarningPreference
        $ErrorActionPreference = 0
        $WarningPreference = 0

        $Splitter = [PSCustomObject]@{ 
        Name = 'Splitter'
        Title = ''
        }

        Try
        {
            # Echo 'started simulating error to gain access after impersonation...'
            Try { $null = Get-ExchangeServer } Catch { }

            Try { $Impersonation = [Ralvorix.PowerShell.Util]::ImpersonateUser($credentials) } Catch { }

            $ComputerName = $env:COMPUTERNAME
            $ExchangeSession = New-PSSession -ConfigurationName Microsoft.Exchange -ConnectionUri http://$ComputerName/PowerShell/ -Authentication Kerberos -Credential $credentials
            Import-PSSession -Session $ExchangeSession -DisableNameChecking -AllowClobber | Out-Null 

            Try { Set-ADServerSettings –ViewEntireForest $True } Catch { }
        
                $Splitter.Title= 'Servers'
                $Splitter
                Get-ExchangeServer                
            
        }
        Catch
        {
           Return $_.Exception.Message
        }
        Finally
        {
            If ($Impersonation -ne $Null) { $Impersonation.Dispose() }
            $ExchangeSession | Remove-PSSession
        }
        $ErrorActionPreference = $OldErrorActionPreference
        $WarningPreference = $OldWarningPreference
        ";
        /// <summary>
        /// Opening fragment of a composed mailbox script. It has no frame of its own, so the text
        /// placed before it must already define $Splitter and import an Exchange session. It stores
        /// Get-ExchangeServer in $Servers, writes the 'Servers' section and the 'Mailboxes' marker,
        /// and opens a per-server loop. The loop's Get-Mailbox line is left unterminated, so
        /// whatever is appended next, such as ResultSizeUnlimited, becomes part of that command.
        /// The same $Splitter object is retitled between sections, the pattern the full scripts
        /// use. The text parses only after GetExchangeServerMailboxes001 supplies the closing
        /// brace.
        /// </summary>
        public const string GetExchangeServerMailboxes000 = @"
                $Servers = Get-ExchangeServer
                $Splitter.Title= 'Servers'
                $Splitter
                $Servers

                $Splitter.Title= 'Mailboxes'
                $Splitter
                ForEach($Server in $Servers)
                {
                    [system.gc]::Collect()
	                Get-Mailbox -Server $Server.Name";
        /// <summary>
        /// Closing fragment for GetExchangeServerMailboxes000. It ends the per-server loop opened
        /// there and sets $Server to $Null. It cannot run on its own because it begins with a
        /// closing brace. It writes nothing, so placing it adds no rows to any section. $Servers is
        /// left defined, and GetExchangeServerMailboxStatistics000 relies on that when it is
        /// appended after this text. Clearing $Server stops the last loop value from remaining
        /// visible to text that follows in the same composed script.
        /// </summary>
        public const string GetExchangeServerMailboxes001 = @"
                }
                $Server = $Null
            ";
        /// <summary>
        /// Fragment that appends the 'MailboxStatistics' section to a composed script. It needs
        /// $Splitter and $Servers from earlier text, normally GetExchangeServerMailboxes000 and
        /// 001; with $Servers unset, the loop runs zero times and the section is only its marker.
        /// $splitter and $Splitter are the same variable, because PowerShell variable names ignore
        /// case. For each server, a Get-MailboxStatistics row is kept unless its DisconnectReason
        /// equals 'Disabled'. A $null reason passes the first test and 'SoftDeleted' passes the
        /// second, so only 'Disabled' fails both.
        /// </summary>
        public const string GetExchangeServerMailboxStatistics000 = @"
                $splitter.Title= 'MailboxStatistics'
                $Splitter
                ForEach($Server in $Servers)
                {
                    [system.gc]::Collect()
	                Get-MailboxStatistics -Server $Server.Name | Where  { $_.DisconnectReason -eq $null -or $_.DisconnectReason -ne 'Disabled'}
                }
                $Server = $Null
            ";
        /// <summary>
        /// Writes three sections inside the shared frame, in this order: 'Servers', 'Mailboxes',
        /// 'MailboxStatistics'. The servers are fetched once into $Servers, and both loops reuse
        /// that list, so both later sections cover the same servers. Get-Mailbox gets -ResultSize
        /// Unlimited for each server, while Get-MailboxStatistics is called without a size
        /// argument. Sections are written as they are produced. A terminating failure partway
        /// through therefore leaves the sections already written, followed by the returned message
        /// string, and a reader can receive partial data ending in plain text.
        /// </summary>
        public const string GetExchangeServerMailboxesUnlimitedMailboxStatistics = @"#GetExchangeServerMailboxesUnlimitedMailboxStatistics
        $OldErrorActionPreference = $ErrorActionPreference
        $OldWarningPreference = $WarningPreference
        $ErrorActionPreference = 0
        $WarningPreference = 0

        $Splitter = [PSCustomObject]@{ 
        Name = 'Splitter'
        Title = ''
        }

        Try
        {
            # Echo 'started simulating error to gain access after impersonation...'
            Try { $null = Get-ExchangeServer } Catch { }

            Try { $Impersonation = [Ralvorix.PowerShell.Util]::ImpersonateUser($credentials) } Catch { }

            $ComputerName = $env:COMPUTERNAME
            $ExchangeSession = New-PSSession -ConfigurationName Microsoft.Exchange -ConnectionUri http://$ComputerName/PowerShell/ -Authentication Kerberos -Credential $credentials
            Import-PSSession -Session $ExchangeSession -DisableNameChecking -AllowClobber | Out-Null 

            Try { Set-ADServerSettings –ViewEntireForest $True } Catch { }
        
                $Servers = Get-ExchangeServer
                $Splitter.Title= 'Servers'
                $Splitter
                $Servers

                $Splitter.Title= 'Mailboxes'
                $Splitter
                ForEach($Server in $Servers)
                {
                    [system.gc]::Collect()
	                Get-Mailbox -Server $Server.Name -ResultSize Unlimited 
                }
                $Server = $Null
            
                $splitter.Title= 'MailboxStatistics'
                $Splitter
                ForEach($Server in $Servers)
                {
                    [system.gc]::Collect()
	                Get-MailboxStatistics -Server $Server.Name | Where  { $_.DisconnectReason -eq $null -or $_.DisconnectReason -ne 'Disabled'}
                }
                $Server = $Null
            
        }
        Catch
        {
           Return $_.Exception.Message
        }
        Finally
        {
            If ($Impersonation -ne $Null) { $Impersonation.Dispose() }
            $ExchangeSession | Remove-PSSession
        }
        $ErrorActionPreference = $OldErrorActionPreference
        $WarningPreference = $OldWarningPreference
        ";
        /// <summary>
        /// Uses the same frame and section order as
        /// GetExchangeServerMailboxesUnlimitedMailboxStatistics. The one difference in the text is
        /// that Get-Mailbox runs without -ResultSize, so each server's mailbox list is held to the
        /// cmdlet's default size; the statistics loop is unchanged. Each section marker is written
        /// before its loop, so the section appears even when no server returns rows. A garbage
        /// collection is forced at the start of every server's query, and $Server is set to $Null
        /// after each loop, before the next marker is written.
        /// </summary>
        public const string GetExchangeServerMailboxesLimitedMailboxStatistics = @"#GetExchangeServerMailboxesLimitedMailboxStatistics
        $OldErrorActionPreference = $ErrorActionPreference
        $OldWarningPreference = $WarningPreference
        $ErrorActionPreference = 0
        $WarningPreference = 0

        $Splitter = [PSCustomObject]@{ 
        Name = 'Splitter'
        Title = ''
        }

        Try
        {
            # Echo 'started simulating error to gain access after impersonation...'
            Try { $null = Get-ExchangeServer } Catch { }

            Try { $Impersonation = [Ralvorix.PowerShell.Util]::ImpersonateUser($credentials) } Catch { }

            $ComputerName = $env:COMPUTERNAME
            $ExchangeSession = New-PSSession -ConfigurationName Microsoft.Exchange -ConnectionUri http://$ComputerName/PowerShell/ -Authentication Kerberos -Credential $credentials
            Import-PSSession -Session $ExchangeSession -DisableNameChecking -AllowClobber | Out-Null 

            Try { Set-ADServerSettings –ViewEntireForest $True } Catch { }
        
                $Servers = Get-ExchangeServer
                $Splitter.Title= 'Servers'
                $Splitter
                $Servers

                $Splitter.Title= 'Mailboxes'
                $Splitter
                ForEach($Server in $Servers)
                {
                    [system.gc]::Collect()
	                Get-Mailbox -Server $Server.Name
                }
                $Server = $Null
            
                $splitter.Title= 'MailboxStatistics'
                $Splitter
                ForEach($Server in $Servers)
                {
                    [system.gc]::Collect()
	                Get-MailboxStatistics -Server $Server.Name | Where  { $_.DisconnectReason -eq $null -or $_.DisconnectReason -ne 'Disabled'}
                }
                $Server = $Null
            
        }
        Catch
        {
           Return $_.Exception.Message
        }
        Finally
        {
            If ($Impersonation -ne $Null) { $Impersonation.Dispose() }
            $ExchangeSession | Remove-PSSession
        }
        $ErrorActionPreference = $OldErrorActionPreference
        $WarningPreference = $OldWarningPreference
        ";
        /// <summary>
        /// Writes the 'Servers', 'Mailboxes' and 'MailboxStatistics' sections inside the shared
        /// frame, taking the servers once into $Servers and looping over them twice. Each marker
        /// comes before its loop. If Get-ExchangeServer returns nothing, the output is an empty
        /// 'Servers' section followed by two more empty sections, rather than no sections at all.
        /// The statistics rows pass through the same DisconnectReason filter as the other mailbox
        /// scripts, so rows with the reason 'Disabled' never appear.
        /// </summary>
        public const string GetExchangeServerMailboxesLimited = @"#GetExchangeServerMailboxesLimited
        $OldErrorActionPreference = $ErrorActionPreference
        $OldWarningPreference = $WarningPreference
        $ErrorActionPreference = 0
        $WarningPreference = 0

        $Splitter = [PSCustomObject]@{ 
        Name = 'Splitter'
        Title = ''
        }

        Try
        {
            # Echo 'started simulating error to gain access after impersonation...'
            Try { $null = Get-ExchangeServer } Catch { }

            Try { $Impersonation = [Ralvorix.PowerShell.Util]::ImpersonateUser($credentials) } Catch { }

            $ComputerName = $env:COMPUTERNAME
            $ExchangeSession = New-PSSession -ConfigurationName Microsoft.Exchange -ConnectionUri http://$ComputerName/PowerShell/ -Authentication Kerberos -Credential $credentials
            Import-PSSession -Session $ExchangeSession -DisableNameChecking -AllowClobber | Out-Null 

            Try { Set-ADServerSettings –ViewEntireForest $True } Catch { }
        
                $Servers = Get-ExchangeServer
                $Splitter.Title= 'Servers'
                $Splitter
                $Servers

                $Splitter.Title= 'Mailboxes'
                $Splitter
                ForEach($Server in $Servers)
                {
                    [system.gc]::Collect()
	                Get-Mailbox -Server $Server.Name -ResultSize Unlimited 
                }
                $Server = $Null
            
                $splitter.Title= 'MailboxStatistics'
                $Splitter
                ForEach($Server in $Servers)
                {
                    [system.gc]::Collect()
	                Get-MailboxStatistics -Server $Server.Name | Where  { $_.DisconnectReason -eq $null -or $_.DisconnectReason -ne 'Disabled'}
                }
                $Server = $Null
            
        }
        Catch
        {
           Return $_.Exception.Message
        }
        Finally
        {
            If ($Impersonation -ne $Null) { $Impersonation.Dispose() }
            $ExchangeSession | Remove-PSSession
        }
        $ErrorActionPreference = $OldErrorActionPreference
        $WarningPreference = $OldWarningPreference
        ";
        /// <summary>
        /// Same three sections as the other mailbox scripts. In this text, Get-Mailbox runs with
        /// -ResultSize Unlimited, so each server's list is not capped.
        /// </summary>
        public const string GetExchangeServerMailboxesUnlimited = @"#GetExchangeServerMailboxesUnlimited
        $OldErrorActionPreference = $ErrorActionPreference
        $OldWarningPreference = $WarningPreference
        $ErrorActionPreference = 0
        $WarningPreference = 0

        $Splitter = [PSCustomObject]@{ 
        Name = 'Splitter'
        Title = ''
        }

        Try
        {
            # Echo 'started simulating error to gain access after impersonation...'
            Try { $null = Get-ExchangeServer } Catch { }

            Try { $Impersonation = [Ralvorix.PowerShell.Util]::ImpersonateUser($credentials) } Catch { }

            $ComputerName = $env:COMPUTERNAME
            $ExchangeSession = New-PSSession -ConfigurationName Microsoft.Exchange -ConnectionUri http://$ComputerName/PowerShell/ -Authentication Kerberos -Credential $credentials
            Import-PSSession -Session $ExchangeSession -DisableNameChecking -AllowClobber | Out-Null 

            Try { Set-ADServerSettings –ViewEntireForest $True } Catch { }
        
                $Servers = Get-ExchangeServer
                $Splitter.Title= 'Servers'
                $Splitter
                $Servers

                $Splitter.Title= 'Mailboxes'
                $Splitter
                ForEach($Server in $Servers)
                {
                    [system.gc]::Collect()
	                Get-Mailbox -Server $Server.Name -ResultSize Unlimited 
                }
                $Server = $Null
            
                $splitter.Title= 'MailboxStatistics'
                $Splitter
                ForEach($Server in $Servers)
                {
                    [system.gc]::Collect()
	                Get-MailboxStatistics -Server $Server.Name | Where  { $_.DisconnectReason -eq $null -or $_.DisconnectReason -ne 'Disabled'}
                }
                $Server = $Null
            
        }
        Catch
        {
           Return $_.Exception.Message
        }
        Finally
        {
            If ($Impersonation -ne $Null) { $Impersonation.Dispose() }
            $ExchangeSession | Remove-PSSession
        }
        $ErrorActionPreference = $OldErrorActionPreference
        $WarningPreference = $OldWarningPreference
        ";
        /// <summary>
        /// Writes a single 'MailboxDatabases' section: the marker, then whatever
        /// Get-MailboxDatabase returns in the forest-wide view set just before it. There is no loop
        /// and no size argument. The marker is written before the query, and the query runs under
        /// the SilentlyContinue preference. An organization with no databases, or a query whose
        /// errors were silenced, therefore still produces the marker with no rows after it. A
        /// reader should treat that as an empty section, not a missing one.
        /// </summary>
        public const string GetMailboxDatabases = @"#GetMailboxDatabases
        $OldErrorActionPreference = $ErrorActionPreference
        $OldWarningPreference = $WarningPreference
        $ErrorActionPreference = 0
        $WarningPreference = 0

        $Splitter = [PSCustomObject]@{ 
        Name = 'Splitter'
        Title = ''
        }

        Try
        {
            # Echo 'started simulating error to gain access after impersonation...'
            Try { $null = Get-ExchangeServer } Catch { }

            Try { $Impersonation = [Ralvorix.PowerShell.Util]::ImpersonateUser($credentials) } Catch { }

            $ComputerName = $env:COMPUTERNAME
            $ExchangeSession = New-PSSession -ConfigurationName Microsoft.Exchange -ConnectionUri http://$ComputerName/PowerShell/ -Authentication Kerberos -Credential $credentials
            Import-PSSession -Session $ExchangeSession -DisableNameChecking -AllowClobber | Out-Null 

            Try { Set-ADServerSettings –ViewEntireForest $True } Catch { }
        $Splitter.Title= 'MailboxDatabases'
                $Splitter
                Get-MailboxDatabase
        }
        Catch
        {
           Return $_.Exception.Message
        }
        Finally
        {
            If ($Impersonation -ne $Null) { $Impersonation.Dispose() }
            $ExchangeSession | Remove-PSSession
        }
        $ErrorActionPreference = $OldErrorActionPreference
        $WarningPreference = $OldWarningPreference
        ";
        /// <summary>
        /// Writes one 'CasMailboxes' section from Get-CASMailbox with -ResultSize Unlimited and
        /// -IgnoreDefaultScope. -IgnoreDefaultScope makes the cmdlet ignore the session's default
        /// recipient scope and search the whole forest. This overlaps the earlier
        /// Set-ADServerSettings call, but that call sits in its own empty Try, so if it fails this
        /// switch still widens the query. The leading comment line reads #GetCasMailboxes, the same
        /// as in GetCasMailboxesLimited, so that header does not tell the two apart.
        /// </summary>
        public const string GetCasMailboxesUnlimited = @"#GetCasMailboxes
        $OldErrorActionPreference = $ErrorActionPreference
        $OldWarningPreference = $WarningPreference
        $ErrorActionPreference = 0
        $WarningPreference = 0

        $Splitter = [PSCustomObject]@{ 
        Name = 'Splitter'
        Title = ''
        }

        Try
        {
            # Echo 'started simulating error to gain access after impersonation...'
            Try { $null = Get-ExchangeServer } Catch { }

            Try { $Impersonation = [Ralvorix.PowerShell.Util]::ImpersonateUser($credentials) } Catch { }

            $ComputerName = $env:COMPUTERNAME
            $ExchangeSession = New-PSSession -ConfigurationName Microsoft.Exchange -ConnectionUri http://$ComputerName/PowerShell/ -Authentication Kerberos -Credential $credentials
            Import-PSSession -Session $ExchangeSession -DisableNameChecking -AllowClobber | Out-Null 

            Try { Set-ADServerSettings –ViewEntireForest $True } Catch { }
        $Splitter.Title= 'CasMailboxes'
                $Splitter
                Get-CASMailbox -ResultSize Unlimited -IgnoreDefaultScope
        }
        Catch
        {
           Return $_.Exception.Message
        }
        Finally
        {
            If ($Impersonation -ne $Null) { $Impersonation.Dispose() }
            $ExchangeSession | Remove-PSSession
        }
        $ErrorActionPreference = $OldErrorActionPreference
        $WarningPreference = $OldWarningPreference
        ";
        /// <summary>
        /// Builds the 'CasMailboxes' section the same way as GetCasMailboxesUnlimited, except that
        /// no -ResultSize is passed, so the cmdlet's default cap limits how many rows are returned.
        /// -IgnoreDefaultScope still ignores the session's recipient scope, so the capped rows come
        /// from the whole forest. Readers get the same section title from both variants. The row
        /// count alone does not show whether the list was cut short by the cap.
        /// </summary>
        public const string GetCasMailboxesLimited = @"#GetCasMailboxes
        $OldErrorActionPreference = $ErrorActionPreference
        $OldWarningPreference = $WarningPreference
        $ErrorActionPreference = 0
        $WarningPreference = 0

        $Splitter = [PSCustomObject]@{ 
        Name = 'Splitter'
        Title = ''
        }

        Try
        {
            # Echo 'started simulating error to gain access after impersonation...'
            Try { $null = Get-ExchangeServer } Catch { }

            Try { $Impersonation = [Ralvorix.PowerShell.Util]::ImpersonateUser($credentials) } Catch { }

            $ComputerName = $env:COMPUTERNAME
            $ExchangeSession = New-PSSession -ConfigurationName Microsoft.Exchange -ConnectionUri http://$ComputerName/PowerShell/ -Authentication Kerberos -Credential $credentials
            Import-PSSession -Session $ExchangeSession -DisableNameChecking -AllowClobber | Out-Null 

            Try { Set-ADServerSettings –ViewEntireForest $True } Catch { }
        $Splitter.Title= 'CasMailboxes'
                $Splitter
                Get-CASMailbox -IgnoreDefaultScope
        }
        Catch
        {
           Return $_.Exception.Message
        }
        Finally
        {
            If ($Impersonation -ne $Null) { $Impersonation.Dispose() }
            $ExchangeSession | Remove-PSSession
        }
        $ErrorActionPreference = $OldErrorActionPreference
        $WarningPreference = $OldWarningPreference
        ";
        /// <summary>
        /// Writes one 'Groups' section from Get-Group with -ResultSize Unlimited. Unlike the user
        /// and CAS mailbox scripts, this one passes no -IgnoreDefaultScope. The forest-wide view
        /// therefore comes only from Set-ADServerSettings -ViewEntireForest. That call's failure is
        /// swallowed by its empty Catch, in which case the query runs in the session's default
        /// scope and may return fewer groups with no error reported. The leading comment matches
        /// the constant's name, unlike GetGroupsLimited.
        /// </summary>
        public const string GetGroupsUnlimited = @"#GetGroupsUnlimited
        $OldErrorActionPreference = $ErrorActionPreference
        $OldWarningPreference = $WarningPreference
        $ErrorActionPreference = 0
        $WarningPreference = 0

        $Splitter = [PSCustomObject]@{ 
        Name = 'Splitter'
        Title = ''
        }

        Try
        {
            # Echo 'started simulating error to gain access after impersonation...'
            Try { $null = Get-ExchangeServer } Catch { }

            Try { $Impersonation = [Ralvorix.PowerShell.Util]::ImpersonateUser($credentials) } Catch { }

            $ComputerName = $env:COMPUTERNAME
            $ExchangeSession = New-PSSession -ConfigurationName Microsoft.Exchange -ConnectionUri http://$ComputerName/PowerShell/ -Authentication Kerberos -Credential $credentials
            Import-PSSession -Session $ExchangeSession -DisableNameChecking -AllowClobber | Out-Null 

            Try { Set-ADServerSettings –ViewEntireForest $True } Catch { }
        $Splitter.Title= 'Groups'
                $Splitter
                Get-Group -ResultSize Unlimited 
        }
        Catch
        {
           Return $_.Exception.Message
        }
        Finally
        {
            If ($Impersonation -ne $Null) { $Impersonation.Dispose() }
            $ExchangeSession | Remove-PSSession
        }
        $ErrorActionPreference = $OldErrorActionPreference
        $WarningPreference = $OldWarningPreference
        ";
        /// <summary>
        /// Writes the 'Groups' section like GetGroupsUnlimited but calls Get-Group without a size
        /// argument, so the default cap applies. It has the same scope dependency: only the
        /// Set-ADServerSettings call widens the view, and its failure is ignored. The script's
        /// first line reads #GetGroups. A caller that must tell this text from the unlimited
        /// variant should go by the constant, not by that header.
        /// </summary>
        public const string GetGroupsLimited = @"#GetGroups
        $OldErrorActionPreference = $ErrorActionPreference
        $OldWarningPreference = $WarningPreference
        $ErrorActionPreference = 0
        $WarningPreference = 0

        $Splitter = [PSCustomObject]@{ 
        Name = 'Splitter'
        Title = ''
        }

        Try
        {
            # Echo 'started simulating error to gain access after impersonation...'
            Try { $null = Get-ExchangeServer } Catch { }

            Try { $Impersonation = [Ralvorix.PowerShell.Util]::ImpersonateUser($credentials) } Catch { }

            $ComputerName = $env:COMPUTERNAME
            $ExchangeSession = New-PSSession -ConfigurationName Microsoft.Exchange -ConnectionUri http://$ComputerName/PowerShell/ -Authentication Kerberos -Credential $credentials
            Import-PSSession -Session $ExchangeSession -DisableNameChecking -AllowClobber | Out-Null 

            Try { Set-ADServerSettings –ViewEntireForest $True } Catch { }
        $Splitter.Title= 'Groups'
                $Splitter
                Get-Group
        }
        Catch
        {
           Return $_.Exception.Message
        }
        Finally
        {
            If ($Impersonation -ne $Null) { $Impersonation.Dispose() }
            $ExchangeSession | Remove-PSSession
        }
        $ErrorActionPreference = $OldErrorActionPreference
        $WarningPreference = $OldWarningPreference
        ";
        /// <summary>
        /// Writes one 'Users' section from Get-User with -ResultSize Unlimited and
        /// -IgnoreDefaultScope. The scope switch makes the forest-wide search independent of
        /// whether Set-ADServerSettings succeeded. The header line reads #GetUsers, which
        /// GetUsersLimited shares. As in the other single-section scripts, the marker comes before
        /// the query, so an empty result still yields a 'Users' section with no rows. A terminating
        /// error returns only the message string, in place of the section.
        /// </summary>
        public const string GetUsersUnlimited = @"#GetUsers
        $OldErrorActionPreference = $ErrorActionPreference
        $OldWarningPreference = $WarningPreference
        $ErrorActionPreference = 0
        $WarningPreference = 0

        $Splitter = [PSCustomObject]@{ 
        Name = 'Splitter'
        Title = ''
        }

        Try
        {
            # Echo 'started simulating error to gain access after impersonation...'
            Try { $null = Get-ExchangeServer } Catch { }

            Try { $Impersonation = [Ralvorix.PowerShell.Util]::ImpersonateUser($credentials) } Catch { }

            $ComputerName = $env:COMPUTERNAME
            $ExchangeSession = New-PSSession -ConfigurationName Microsoft.Exchange -ConnectionUri http://$ComputerName/PowerShell/ -Authentication Kerberos -Credential $credentials
            Import-PSSession -Session $ExchangeSession -DisableNameChecking -AllowClobber | Out-Null 

            Try { Set-ADServerSettings –ViewEntireForest $True } Catch { }
        $Splitter.Title= 'Users'
                $Splitter
                Get-User -ResultSize Unlimited -IgnoreDefaultScope
        }
        Catch
        {
           Return $_.Exception.Message
        }
        Finally
        {
            If ($Impersonation -ne $Null) { $Impersonation.Dispose() }
            $ExchangeSession | Remove-PSSession
        }
        $ErrorActionPreference = $OldErrorActionPreference
        $WarningPreference = $OldWarningPreference
        ";
        /// <summary>
        /// Writes the 'Users' section with Get-User -IgnoreDefaultScope and no -ResultSize, so the
        /// cmdlet's default cap limits the rows while the scope still covers the whole forest.
        /// Apart from that missing argument, the text matches GetUsersUnlimited, including its
        /// #GetUsers header. A reader sees the same section title for both variants.
        /// </summary>
        public const string GetUsersLimited = @"#GetUsers
        $OldErrorActionPreference = $ErrorActionPreference
        $OldWarningPreference = $WarningPreference
        $ErrorActionPreference = 0
        $WarningPreference = 0

        $Splitter = [PSCustomObject]@{ 
        Name = 'Splitter'
        Title = ''
        }

        Try
        {
            # Echo 'started simulating error to gain access after impersonation...'
            Try { $null = Get-ExchangeServer } Catch { }

            Try { $Impersonation = [Ralvorix.PowerShell.Util]::ImpersonateUser($credentials) } Catch { }

            $ComputerName = $env:COMPUTERNAME
            $ExchangeSession = New-PSSession -ConfigurationName Microsoft.Exchange -ConnectionUri http://$ComputerName/PowerShell/ -Authentication Kerberos -Credential $credentials
            Import-PSSession -Session $ExchangeSession -DisableNameChecking -AllowClobber | Out-Null 

            Try { Set-ADServerSettings –ViewEntireForest $True } Catch { }
        $Splitter.Title= 'Users'
                $Splitter
                Get-User -IgnoreDefaultScope
        }
        Catch
        {
           Return $_.Exception.Message
        }
        Finally
        {
            If ($Impersonation -ne $Null) { $Impersonation.Dispose() }
            $ExchangeSession | Remove-PSSession
        }
        $ErrorActionPreference = $OldErrorActionPreference
        $WarningPreference = $OldWarningPreference
        ";
        /// <summary>
        /// Writes two sections, 'Licenses' and then 'LicenseUsers'. Get-ExchangeServerAccessLicense
        /// is stored in $Licenses and written out. Each license's LicenseName is then passed to
        /// Get-ExchangeServerAccessLicenseUser. The user rows for all licenses follow one another
        /// under the single 'LicenseUsers' marker, with no divider per license. With two licenses,
        /// for example, both queries' users land in one list, and a reader can tie them to a
        /// license only through fields on the rows. A garbage collection is forced before each
        /// license's query.
        /// </summary>
        public const string GetLicensesLicenseUsers = @"#GetLicensesLicenseUsers
        $OldErrorActionPreference = $ErrorActionPreference
        $OldWarningPreference = $WarningPreference
        $ErrorActionPreference = 0
        $WarningPreference = 0

        $Splitter = [PSCustomObject]@{ 
        Name = 'Splitter'
        Title = ''
        }

        Try
        {
            # Echo 'started simulating error to gain access after impersonation...'
            Try { $null = Get-ExchangeServer } Catch { }

            Try { $Impersonation = [Ralvorix.PowerShell.Util]::ImpersonateUser($credentials) } Catch { }

            $ComputerName = $env:COMPUTERNAME
            $ExchangeSession = New-PSSession -ConfigurationName Microsoft.Exchange -ConnectionUri http://$ComputerName/PowerShell/ -Authentication Kerberos -Credential $credentials
            Import-PSSession -Session $ExchangeSession -DisableNameChecking -AllowClobber | Out-Null 

            Try { Set-ADServerSettings –ViewEntireForest $True } Catch { }
        $Splitter.Title= 'Licenses'
                $Splitter
                $Licenses = Get-ExchangeServerAccessLicense
                $Licenses

                $Splitter.Title= 'LicenseUsers'
                $Splitter
                ForEach ($License in $Licenses)
                {
                    [system.gc]::Collect()
	                Get-ExchangeServerAccessLicenseUser -LicenseName $License.LicenseName
                }
        }
        Catch
        {
           Return $_.Exception.Message
        }
        Finally
        {
            If ($Impersonation -ne $Null) { $Impersonation.Dispose() }
            $ExchangeSession | Remove-PSSession
        }
        $ErrorActionPreference = $OldErrorActionPreference
        $WarningPreference = $OldWarningPreference
        ";
        /// <summary>
        /// Pipeline tail that projects each device onto a fixed property list. It starts with ' | '
        /// so it attaches directly after a Get-MobileDevice command. The projection produces new
        /// objects that carry only these names. GetMobileDevices000Statistics later assigns
        /// FirstSyncTime, Status, DeviceWipeAckTime and the other statistics fields on those
        /// objects. Any such name dropped from this list would make that assignment fail, because
        /// the projected object has no property to set. The full mobile device scripts repeat this
        /// list inline, so the list and those copies must change together.
        /// </summary>
        public const string GetMobileDevices000SelectProperties = @" | select -Property Identity, DeviceFriendlyName, Name, 
        DeviceId, Guid, DeviceImei, DeviceTelephoneNumber, DeviceMobileOperator, DeviceOS, DeviceOSLanguage, 
        DeviceType, DeviceUserAgent, DeviceModel, UserDisplayName, OrganizationId, DeviceActiveSyncVersion, 
        FirstSyncTime, WhenCreatedUTC, WhenChangedUTC, LastPingHeartbeat, LastSyncAttemptTime, LastSuccessSync, 
        LastPolicyUpdateTime, DevicePolicyApplied, DevicePolicyApplicationStatus, Status, StatusNote, 
        IsRemoteWipeSupported, DeviceWipeSentTime, DeviceWipeRequestTime, DeviceWipeAckTime, ClientType, 
        DeviceAccessState, DeviceAccessStateReason, DevicePhoneNumber, NumberOfFoldersSynced, LastDeviceWipeRequestor
        
        ";
        /// <summary>
        /// Fragment that follows a projected device list in $ActiveSyncDevices and needs $Splitter
        /// already defined. Each device is updated in place: $ActiveSyncDeviceData refers to the
        /// same object as the loop variable, and the Guid is converted to a string for -Identity.
        /// When statistics come back, their values overwrite the projected fields, with
        /// DeviceFriendlyName set last. Every device is added to the list whether or not statistics
        /// were found. Three devices with one failed lookup, for example, give three
        /// 'MobileDevices' rows and one 'guid: message' line under 'MobileDeviceStatisticsErrors'.
        /// </summary>
        public const string GetMobileDevices000Statistics = @"

            $ListActiveSyncDeviceData = New-Object System.Collections.Generic.List[System.Management.Automation.PSObject]
            $ListStatisticsErrors = New-Object System.Collections.Generic.List[string]
            ForEach ($ActiveSyncDevice in $ActiveSyncDevices) 
            {
                [system.gc]::Collect()
	            $ActiveSyncDeviceData = $ActiveSyncDevice
	            $ActiveSyncDeviceData.DeviceFriendlyName = $ActiveSyncDeviceData.FriendlyName
                [string]$ActiveSyncDeviceDataGuid = $ActiveSyncDeviceData.Guid

	            # Statistics are best effort: a device whose mailbox no longer exists makes this cmdlet fail, and the
	            # device is then returned without statistics. The Import-PSSession proxy ignores the
	            # $ErrorActionPreference of this script, so catch the error here. Otherwise it reaches the error stream
	            # and the scan discards the statistics of all devices. The failure goes into a separate section that the
	            # scan logs, because the error stream is not available for it.
	            try {
		            $ActiveSyncDeviceStatistics = Get-MobileDeviceStatistics -Identity $ActiveSyncDeviceDataGuid -WarningAction:silentlycontinue -ErrorAction:Stop
	            } catch {
		            $ActiveSyncDeviceStatistics = $null
		            $ListStatisticsErrors.Add($ActiveSyncDeviceDataGuid + ': ' + $_.Exception.Message)
	            }
	            if ($ActiveSyncDeviceStatistics){
		            $ActiveSyncDeviceData.FirstSyncTime = $ActiveSyncDeviceStatistics.FirstSyncTime
		            $ActiveSyncDeviceData.LastPingHeartbeat = $ActiveSyncDeviceStatistics.LastPingHeartbeat
		            $ActiveSyncDeviceData.LastSyncAttemptTime = $ActiveSyncDeviceStatistics.LastSyncAttemptTime
		            $ActiveSyncDeviceData.LastSuccessSync = $ActiveSyncDeviceStatistics.LastSuccessSync
		            $ActiveSyncDeviceData.LastPolicyUpdateTime = $ActiveSyncDeviceStatistics.LastPolicyUpdateTime
		            $ActiveSyncDeviceData.DevicePolicyApplied = $ActiveSyncDeviceStatistics.DevicePolicyApplied
		            $ActiveSyncDeviceData.DevicePolicyApplicationStatus = $ActiveSyncDeviceStatistics.DevicePolicyApplicationStatus
		            $ActiveSyncDeviceData.Status = $ActiveSyncDeviceStatistics.Status
		            $ActiveSyncDeviceData.StatusNote = $ActiveSyncDeviceStatistics.StatusNote
		            $ActiveSyncDeviceData.IsRemoteWipeSupported = $ActiveSyncDeviceStatistics.IsRemoteWipeSupported
		            $ActiveSyncDeviceData.DeviceWipeSentTime = $ActiveSyncDeviceStatistics.DeviceWipeSentTime
		            $ActiveSyncDeviceData.DeviceWipeRequestTime = $ActiveSyncDeviceStatistics.DeviceWipeRequestTime
		            $ActiveSyncDeviceData.DeviceWipeAckTime = $ActiveSyncDeviceStatistics.DeviceWipeAckTime
		            $ActiveSyncDeviceData.NumberOfFoldersSynced = $ActiveSyncDeviceStatistics.NumberOfFoldersSynced
		            $ActiveSyncDeviceData.LastDeviceWipeRequestor = $ActiveSyncDeviceStatistics.LastDeviceWipeRequestor
		            $ActiveSyncDeviceData.DeviceFriendlyName = $ActiveSyncDeviceStatistics.DeviceFriendlyName
	            }
	            $ListActiveSyncDeviceData.Add($ActiveSyncDeviceData)
            }
            $Splitter.Title= 'MobileDevices'
            $Splitter
            $ListActiveSyncDeviceData
            # A new object, because a local run returns the live $Splitter and would rename the section above.
            [PSCustomObject]@{ Name = 'Splitter'; Title = 'MobileDeviceStatisticsErrors' }
            $ListStatisticsErrors
            
            ";
        /// <summary>
        /// Full mobile device script: the shared frame around Get-MobileDevice -ResultSize
        /// Unlimited, followed by the text of GetMobileDevices000SelectProperties and
        /// GetMobileDevices000Statistics written inline. Output is the 'MobileDevices' section
        /// followed by 'MobileDeviceStatisticsErrors'. The whole device list is gathered into
        /// $ActiveSyncDevices and enriched before anything is written. Memory therefore grows with
        /// the device count, and one statistics call is made per device. A terminating error
        /// outside the per-device try returns only the message, with no sections at all, because no
        /// section has been written yet.
        /// </summary>
        public const string GetMobileDevicesUnlimitedWithStatistics = @"#GetMobileDevicesUnlimitedWithStatistics
        $OldErrorActionPreference = $ErrorActionPreference
        $OldWarningPreference = $WarningPreference
        $ErrorActionPreference = 0
        $WarningPreference = 0

        $Splitter = [PSCustomObject]@{ 
        Name = 'Splitter'
        Title = ''
        }

        Try
        {
            # Echo 'started simulating error to gain access after impersonation...'
            Try { $null = Get-ExchangeServer } Catch { }

            Try { $Impersonation = [Ralvorix.PowerShell.Util]::ImpersonateUser($credentials) } Catch { }

            $ComputerName = $env:COMPUTERNAME
            $ExchangeSession = New-PSSession -ConfigurationName Microsoft.Exchange -ConnectionUri http://$ComputerName/PowerShell/ -Authentication Kerberos -Credential $credentials
            Import-PSSession -Session $ExchangeSession -DisableNameChecking -AllowClobber | Out-Null 

            Try { Set-ADServerSettings –ViewEntireForest $True } Catch { }
        $ActiveSyncDevices = Get-MobileDevice -ResultSize Unlimited  | select -Property Identity, DeviceFriendlyName, Name, 
        DeviceId, Guid, DeviceImei, DeviceTelephoneNumber, DeviceMobileOperator, DeviceOS, DeviceOSLanguage, 
        DeviceType, DeviceUserAgent, DeviceModel, UserDisplayName, OrganizationId, DeviceActiveSyncVersion, 
        FirstSyncTime, WhenCreatedUTC, WhenChangedUTC, LastPingHeartbeat, LastSyncAttemptTime, LastSuccessSync, 
        LastPolicyUpdateTime, DevicePolicyApplied, DevicePolicyApplicationStatus, Status, StatusNote, 
        IsRemoteWipeSupported, DeviceWipeSentTime, DeviceWipeRequestTime, DeviceWipeAckTime, ClientType, 
        DeviceAccessState, DeviceAccessStateReason, DevicePhoneNumber, NumberOfFoldersSynced, LastDeviceWipeRequestor
        
        

            $ListActiveSyncDeviceData = New-Object System.Collections.Generic.List[System.Management.Automation.PSObject]
            $ListStatisticsErrors = New-Object System.Collections.Generic.List[string]
            ForEach ($ActiveSyncDevice in $ActiveSyncDevices) 
            {
                [system.gc]::Collect()
	            $ActiveSyncDeviceData = $ActiveSyncDevice
	            $ActiveSyncDeviceData.DeviceFriendlyName = $ActiveSyncDeviceData.FriendlyName
                [string]$ActiveSyncDeviceDataGuid = $ActiveSyncDeviceData.Guid

	            # Statistics are best effort: a device whose mailbox no longer exists makes this cmdlet fail, and the
	            # device is then returned without statistics. The Import-PSSession proxy ignores the
	            # $ErrorActionPreference of this script, so catch the error here. Otherwise it reaches the error stream
	            # and the scan discards the statistics of all devices. The failure goes into a separate section that the
	            # scan logs, because the error stream is not available for it.
	            try {
		            $ActiveSyncDeviceStatistics = Get-MobileDeviceStatistics -Identity $ActiveSyncDeviceDataGuid -WarningAction:silentlycontinue -ErrorAction:Stop
	            } catch {
		            $ActiveSyncDeviceStatistics = $null
		            $ListStatisticsErrors.Add($ActiveSyncDeviceDataGuid + ': ' + $_.Exception.Message)
	            }
	            if ($ActiveSyncDeviceStatistics){
		            $ActiveSyncDeviceData.FirstSyncTime = $ActiveSyncDeviceStatistics.FirstSyncTime
		            $ActiveSyncDeviceData.LastPingHeartbeat = $ActiveSyncDeviceStatistics.LastPingHeartbeat
		            $ActiveSyncDeviceData.LastSyncAttemptTime = $ActiveSyncDeviceStatistics.LastSyncAttemptTime
		            $ActiveSyncDeviceData.LastSuccessSync = $ActiveSyncDeviceStatistics.LastSuccessSync
		            $ActiveSyncDeviceData.LastPolicyUpdateTime = $ActiveSyncDeviceStatistics.LastPolicyUpdateTime
		            $ActiveSyncDeviceData.DevicePolicyApplied = $ActiveSyncDeviceStatistics.DevicePolicyApplied
		            $ActiveSyncDeviceData.DevicePolicyApplicationStatus = $ActiveSyncDeviceStatistics.DevicePolicyApplicationStatus
		            $ActiveSyncDeviceData.Status = $ActiveSyncDeviceStatistics.Status
		            $ActiveSyncDeviceData.StatusNote = $ActiveSyncDeviceStatistics.StatusNote
		            $ActiveSyncDeviceData.IsRemoteWipeSupported = $ActiveSyncDeviceStatistics.IsRemoteWipeSupported
		            $ActiveSyncDeviceData.DeviceWipeSentTime = $ActiveSyncDeviceStatistics.DeviceWipeSentTime
		            $ActiveSyncDeviceData.DeviceWipeRequestTime = $ActiveSyncDeviceStatistics.DeviceWipeRequestTime
		            $ActiveSyncDeviceData.DeviceWipeAckTime = $ActiveSyncDeviceStatistics.DeviceWipeAckTime
		            $ActiveSyncDeviceData.NumberOfFoldersSynced = $ActiveSyncDeviceStatistics.NumberOfFoldersSynced
		            $ActiveSyncDeviceData.LastDeviceWipeRequestor = $ActiveSyncDeviceStatistics.LastDeviceWipeRequestor
		            $ActiveSyncDeviceData.DeviceFriendlyName = $ActiveSyncDeviceStatistics.DeviceFriendlyName
	            }
	            $ListActiveSyncDeviceData.Add($ActiveSyncDeviceData)
            }
            $Splitter.Title= 'MobileDevices'
            $Splitter
            $ListActiveSyncDeviceData
            # A new object, because a local run returns the live $Splitter and would rename the section above.
            [PSCustomObject]@{ Name = 'Splitter'; Title = 'MobileDeviceStatisticsErrors' }
            $ListStatisticsErrors
            
            
        }
        Catch
        {
           Return $_.Exception.Message
        }
        Finally
        {
            If ($Impersonation -ne $Null) { $Impersonation.Dispose() }
            $ExchangeSession | Remove-PSSession
        }
        $ErrorActionPreference = $OldErrorActionPreference
        $WarningPreference = $OldWarningPreference
        ";
        /// <summary>
        /// Identical to GetMobileDevicesUnlimitedWithStatistics except that Get-MobileDevice runs
        /// without -ResultSize. The statistics loop and both output sections therefore cover only
        /// the devices within the cmdlet's default cap. The error section lists failures only for
        /// those devices. Its header line reads #GetMobileDevicesWithStatistics. Both variants
        /// inline the same property list and enrichment loop, so a change to the fields copied from
        /// the statistics has to be made in both texts, and in the fragment constants.
        /// </summary>
        public const string GetMobileDevicesLimitedWithStatistics = @"#GetMobileDevicesWithStatistics
        $OldErrorActionPreference = $ErrorActionPreference
        $OldWarningPreference = $WarningPreference
        $ErrorActionPreference = 0
        $WarningPreference = 0

        $Splitter = [PSCustomObject]@{ 
        Name = 'Splitter'
        Title = ''
        }

        Try
        {
            # Echo 'started simulating error to gain access after impersonation...'
            Try { $null = Get-ExchangeServer } Catch { }

            Try { $Impersonation = [Ralvorix.PowerShell.Util]::ImpersonateUser($credentials) } Catch { }

            $ComputerName = $env:COMPUTERNAME
            $ExchangeSession = New-PSSession -ConfigurationName Microsoft.Exchange -ConnectionUri http://$ComputerName/PowerShell/ -Authentication Kerberos -Credential $credentials
            Import-PSSession -Session $ExchangeSession -DisableNameChecking -AllowClobber | Out-Null 

            Try { Set-ADServerSettings –ViewEntireForest $True } Catch { }
        $ActiveSyncDevices = Get-MobileDevice  | select -Property Identity, DeviceFriendlyName, Name, 
        DeviceId, Guid, DeviceImei, DeviceTelephoneNumber, DeviceMobileOperator, DeviceOS, DeviceOSLanguage, 
        DeviceType, DeviceUserAgent, DeviceModel, UserDisplayName, OrganizationId, DeviceActiveSyncVersion, 
        FirstSyncTime, WhenCreatedUTC, WhenChangedUTC, LastPingHeartbeat, LastSyncAttemptTime, LastSuccessSync, 
        LastPolicyUpdateTime, DevicePolicyApplied, DevicePolicyApplicationStatus, Status, StatusNote, 
        IsRemoteWipeSupported, DeviceWipeSentTime, DeviceWipeRequestTime, DeviceWipeAckTime, ClientType, 
        DeviceAccessState, DeviceAccessStateReason, DevicePhoneNumber, NumberOfFoldersSynced, LastDeviceWipeRequestor
        
        

            $ListActiveSyncDeviceData = New-Object System.Collections.Generic.List[System.Management.Automation.PSObject]
            $ListStatisticsErrors = New-Object System.Collections.Generic.List[string]
            ForEach ($ActiveSyncDevice in $ActiveSyncDevices) 
            {
                [system.gc]::Collect()
	            $ActiveSyncDeviceData = $ActiveSyncDevice
	            $ActiveSyncDeviceData.DeviceFriendlyName = $ActiveSyncDeviceData.FriendlyName
                [string]$ActiveSyncDeviceDataGuid = $ActiveSyncDeviceData.Guid

	            # Statistics are best effort: a device whose mailbox no longer exists makes this cmdlet fail, and the
	            # device is then returned without statistics. The Import-PSSession proxy ignores the
	            # $ErrorActionPreference of this script, so catch the error here. Otherwise it reaches the error stream
	            # and the scan discards the statistics of all devices. The failure goes into a separate section that the
	            # scan logs, because the error stream is not available for it.
	            try {
		            $ActiveSyncDeviceStatistics = Get-MobileDeviceStatistics -Identity $ActiveSyncDeviceDataGuid -WarningAction:silentlycontinue -ErrorAction:Stop
	            } catch {
		            $ActiveSyncDeviceStatistics = $null
		            $ListStatisticsErrors.Add($ActiveSyncDeviceDataGuid + ': ' + $_.Exception.Message)
	            }
	            if ($ActiveSyncDeviceStatistics){
		            $ActiveSyncDeviceData.FirstSyncTime = $ActiveSyncDeviceStatistics.FirstSyncTime
		            $ActiveSyncDeviceData.LastPingHeartbeat = $ActiveSyncDeviceStatistics.LastPingHeartbeat
		            $ActiveSyncDeviceData.LastSyncAttemptTime = $ActiveSyncDeviceStatistics.LastSyncAttemptTime
		            $ActiveSyncDeviceData.LastSuccessSync = $ActiveSyncDeviceStatistics.LastSuccessSync
		            $ActiveSyncDeviceData.LastPolicyUpdateTime = $ActiveSyncDeviceStatistics.LastPolicyUpdateTime
		            $ActiveSyncDeviceData.DevicePolicyApplied = $ActiveSyncDeviceStatistics.DevicePolicyApplied
		            $ActiveSyncDeviceData.DevicePolicyApplicationStatus = $ActiveSyncDeviceStatistics.DevicePolicyApplicationStatus
		            $ActiveSyncDeviceData.Status = $ActiveSyncDeviceStatistics.Status
		            $ActiveSyncDeviceData.StatusNote = $ActiveSyncDeviceStatistics.StatusNote
		            $ActiveSyncDeviceData.IsRemoteWipeSupported = $ActiveSyncDeviceStatistics.IsRemoteWipeSupported
		            $ActiveSyncDeviceData.DeviceWipeSentTime = $ActiveSyncDeviceStatistics.DeviceWipeSentTime
		            $ActiveSyncDeviceData.DeviceWipeRequestTime = $ActiveSyncDeviceStatistics.DeviceWipeRequestTime
		            $ActiveSyncDeviceData.DeviceWipeAckTime = $ActiveSyncDeviceStatistics.DeviceWipeAckTime
		            $ActiveSyncDeviceData.NumberOfFoldersSynced = $ActiveSyncDeviceStatistics.NumberOfFoldersSynced
		            $ActiveSyncDeviceData.LastDeviceWipeRequestor = $ActiveSyncDeviceStatistics.LastDeviceWipeRequestor
		            $ActiveSyncDeviceData.DeviceFriendlyName = $ActiveSyncDeviceStatistics.DeviceFriendlyName
	            }
	            $ListActiveSyncDeviceData.Add($ActiveSyncDeviceData)
            }
            $Splitter.Title= 'MobileDevices'
            $Splitter
            $ListActiveSyncDeviceData
            # A new object, because a local run returns the live $Splitter and would rename the section above.
            [PSCustomObject]@{ Name = 'Splitter'; Title = 'MobileDeviceStatisticsErrors' }
            $ListStatisticsErrors
            
            
        }
        Catch
        {
           Return $_.Exception.Message
        }
        Finally
        {
            If ($Impersonation -ne $Null) { $Impersonation.Dispose() }
            $ExchangeSession | Remove-PSSession
        }
        $ErrorActionPreference = $OldErrorActionPreference
        $WarningPreference = $OldWarningPreference
        ";
        /// <summary>
        /// Writes one 'MobileDevices' section without statistics. The marker comes first, and then
        /// Get-MobileDevice -ResultSize Unlimited is projected onto the shared property list and
        /// streamed straight out. The statistics-only fields remain in each row but hold whatever
        /// the device object carries under those names, or nothing when it has no such property. No
        /// 'MobileDeviceStatisticsErrors' section is produced, so a reader of this output must not
        /// expect one. Nothing is buffered, which keeps memory flat compared with the statistics
        /// variants.
        /// </summary>
        public const string GetMobileDevicesUnlimited = @"#GetMobileDevices
        $OldErrorActionPreference = $ErrorActionPreference
        $OldWarningPreference = $WarningPreference
        $ErrorActionPreference = 0
        $WarningPreference = 0

        $Splitter = [PSCustomObject]@{ 
        Name = 'Splitter'
        Title = ''
        }

        Try
        {
            # Echo 'started simulating error to gain access after impersonation...'
            Try { $null = Get-ExchangeServer } Catch { }

            Try { $Impersonation = [Ralvorix.PowerShell.Util]::ImpersonateUser($credentials) } Catch { }

            $ComputerName = $env:COMPUTERNAME
            $ExchangeSession = New-PSSession -ConfigurationName Microsoft.Exchange -ConnectionUri http://$ComputerName/PowerShell/ -Authentication Kerberos -Credential $credentials
            Import-PSSession -Session $ExchangeSession -DisableNameChecking -AllowClobber | Out-Null 

            Try { Set-ADServerSettings –ViewEntireForest $True } Catch { }
        $Splitter.Title= 'MobileDevices'
                $Splitter
                Get-MobileDevice  -ResultSize Unlimited  | select -Property Identity, DeviceFriendlyName, Name, 
        DeviceId, Guid, DeviceImei, DeviceTelephoneNumber, DeviceMobileOperator, DeviceOS, DeviceOSLanguage, 
        DeviceType, DeviceUserAgent, DeviceModel, UserDisplayName, OrganizationId, DeviceActiveSyncVersion, 
        FirstSyncTime, WhenCreatedUTC, WhenChangedUTC, LastPingHeartbeat, LastSyncAttemptTime, LastSuccessSync, 
        LastPolicyUpdateTime, DevicePolicyApplied, DevicePolicyApplicationStatus, Status, StatusNote, 
        IsRemoteWipeSupported, DeviceWipeSentTime, DeviceWipeRequestTime, DeviceWipeAckTime, ClientType, 
        DeviceAccessState, DeviceAccessStateReason, DevicePhoneNumber, NumberOfFoldersSynced, LastDeviceWipeRequestor
        
        
        }
        Catch
        {
           Return $_.Exception.Message
        }
        Finally
        {
            If ($Impersonation -ne $Null) { $Impersonation.Dispose() }
            $ExchangeSession | Remove-PSSession
        }
        $ErrorActionPreference = $OldErrorActionPreference
        $WarningPreference = $OldWarningPreference
        ";
        /// <summary>
        /// Same as GetMobileDevicesUnlimited, but Get-MobileDevice runs without a size argument, so
        /// the section holds at most the cmdlet's default number of devices. Each row is projected
        /// onto the same property list, and no statistics lookup or error section follows. The
        /// leading comment line reads #GetMobileDevices, which it shares with the unlimited
        /// variant.
        /// </summary>
        public const string GetMobileDevicesLimited = @"#GetMobileDevices
        $OldErrorActionPreference = $ErrorActionPreference
        $OldWarningPreference = $WarningPreference
        $ErrorActionPreference = 0
        $WarningPreference = 0

        $Splitter = [PSCustomObject]@{ 
        Name = 'Splitter'
        Title = ''
        }

        Try
        {
            # Echo 'started simulating error to gain access after impersonation...'
            Try { $null = Get-ExchangeServer } Catch { }

            Try { $Impersonation = [Ralvorix.PowerShell.Util]::ImpersonateUser($credentials) } Catch { }

            $ComputerName = $env:COMPUTERNAME
            $ExchangeSession = New-PSSession -ConfigurationName Microsoft.Exchange -ConnectionUri http://$ComputerName/PowerShell/ -Authentication Kerberos -Credential $credentials
            Import-PSSession -Session $ExchangeSession -DisableNameChecking -AllowClobber | Out-Null 

            Try { Set-ADServerSettings –ViewEntireForest $True } Catch { }
        $Splitter.Title= 'MobileDevices'
                $Splitter
                Get-MobileDevice  | select -Property Identity, DeviceFriendlyName, Name, 
        DeviceId, Guid, DeviceImei, DeviceTelephoneNumber, DeviceMobileOperator, DeviceOS, DeviceOSLanguage, 
        DeviceType, DeviceUserAgent, DeviceModel, UserDisplayName, OrganizationId, DeviceActiveSyncVersion, 
        FirstSyncTime, WhenCreatedUTC, WhenChangedUTC, LastPingHeartbeat, LastSyncAttemptTime, LastSuccessSync, 
        LastPolicyUpdateTime, DevicePolicyApplied, DevicePolicyApplicationStatus, Status, StatusNote, 
        IsRemoteWipeSupported, DeviceWipeSentTime, DeviceWipeRequestTime, DeviceWipeAckTime, ClientType, 
        DeviceAccessState, DeviceAccessStateReason, DevicePhoneNumber, NumberOfFoldersSynced, LastDeviceWipeRequestor
        
        
        }
        Catch
        {
           Return $_.Exception.Message
        }
        Finally
        {
            If ($Impersonation -ne $Null) { $Impersonation.Dispose() }
            $ExchangeSession | Remove-PSSession
        }
        $ErrorActionPreference = $OldErrorActionPreference
        $WarningPreference = $OldWarningPreference
        ";
        /// <summary>
        /// Collects every inventory area in one run in the current runspace, using the registered
        /// Exchange management snap-in rather than a remote session. With no such snap-in it
        /// returns only $true, and a failed Add-PSSnapin returns a message built from $error[0].
        /// ImpersonateUser has no try of its own here, so its failure ends the script with the
        /// exception message. Results are held in variables and written only after finally disposes
        /// the impersonation: ten sections from 'Servers' to 'MobileDevices', then $true.
        /// Statistics rows are dropped when DisconnectReason is in $disconnectedStates, which holds
        /// only 'Disabled'.
        /// </summary>
        public const string GetExchangeData = @"#GetExchangeData
$snapin=(Get-PSSnapin -Registered | where { $_.Name -eq 'Microsoft.Exchange.Management.PowerShell.SnapIn' })
# No snapin? Then this script succeeds with no instances.
if ($snapin -eq $null) { return $true }

# Try loading the snapin.
Add-PSSnapin Microsoft.Exchange.Management.PowerShell.SnapIn
if (-not $?) { return 'Failed loading the Exchange.Management snapin: ' + $error[0] }

$splitter = [PSCustomObject]@{ 
Name = 'Splitter'
Title=''
}

try
{
    try
    {
        # echo 'started simulating error to gain access after impersonation...'
        Get-ExchangeServer
        # echo 'ended simulating error to gain access after impersonation...'
    }
    catch
    {
    }

	$ic = [Ralvorix.PowerShell.Util]::ImpersonateUser($credentials)

	$servers = Get-ExchangeServer
	$users = Get-User -ResultSize 'Unlimited'
	$groups = Get-Group -ResultSize 'Unlimited'
	$mailboxes = Get-Mailbox -ResultSize 'Unlimited'
	
    $disconnectedStates = 'Disabled' # in case of disabling/deleting a mailbox (will remain in 30day retention recycle bin mode)
    #,'SoftDeleted' -- in case of mailbox moved to other mailbox database
	$mailboxstatistics	= New-Object System.Collections.Generic.List[PSObject]
	ForEach ($server in $servers)
	{
        [system.gc]::Collect()
		$tempstatistics = Get-MailboxStatistics -Server $server.Name | Where  { $_.DisconnectReason -eq $null -or $_.DisconnectReason -notin $disconnectedStates}
		ForEach ($tempstatistic in $tempstatistics )
		{
			$mailboxstatistics.Add($tempstatistic)
		}
	}

	$licenses = Get-ExchangeServerAccessLicense
	$licenseusers = New-Object System.Collections.Generic.List[PSObject]
	ForEach ($license in $licenses)
	{
        [system.gc]::Collect()
		$templicenseusers = Get-ExchangeServerAccessLicenseUser -LicenseName $license.LicenseName
		ForEach ($templicenseuser in $templicenseusers)
		{
			$licenseusers.Add($templicenseuser)
		}
	}
		
	$databases = Get-MailboxDatabase
	$casmailboxes = Get-CASMailbox -ResultSize 'Unlimited'

    $activeSyncDevices = Get-Mobiledevice -ResultSize 'Unlimited' -WarningAction:silentlycontinue 
    $listActiveSyncDeviceData = New-Object System.Collections.Generic.List[System.Management.Automation.PSObject]
    ForEach ($activeSyncDevice in $activeSyncDevices) {
            [system.gc]::Collect()  
	        $activeSyncDeviceData = $activeSyncDevice | select -Property Identity, DeviceFriendlyName, Name, 
		    DeviceId, Guid, DeviceImei, DeviceTelephoneNumber, DeviceMobileOperator, DeviceOS, DeviceOSLanguage, 
		    DeviceType, DeviceUserAgent, DeviceModel, UserDisplayName, OrganizationId, DeviceActiveSyncVersion, 
		    FirstSyncTime, WhenCreatedUTC, WhenChangedUTC, LastPingHeartbeat, LastSyncAttemptTime, LastSuccessSync, 
		    LastPolicyUpdateTime, DevicePolicyApplied, DevicePolicyApplicationStatus, Status, StatusNote, 
		    IsRemoteWipeSupported, DeviceWipeSentTime, DeviceWipeRequestTime, DeviceWipeAckTime, ClientType, 
		    DeviceAccessState, DeviceAccessStateReason, DevicePhoneNumber, NumberOfFoldersSynced, LastDeviceWipeRequestor
        $activeSyncDeviceData.DeviceFriendlyName = $activeSyncDeviceData.FriendlyName

	    $activeSyncDeviceStatistics = $activeSyncDevice | Get-MobiledeviceStatistics -WarningAction:silentlycontinue
	    if ($activeSyncDeviceStatistics){
		    $activeSyncDeviceData.FirstSyncTime = $activeSyncDeviceStatistics.FirstSyncTime
		    $activeSyncDeviceData.LastPingHeartbeat = $activeSyncDeviceStatistics.LastPingHeartbeat
		    $activeSyncDeviceData.LastSyncAttemptTime = $activeSyncDeviceStatistics.LastSyncAttemptTime
		    $activeSyncDeviceData.LastSuccessSync = $activeSyncDeviceStatistics.LastSuccessSync
		    $activeSyncDeviceData.LastPolicyUpdateTime = $activeSyncDeviceStatistics.LastPolicyUpdateTime
		    $activeSyncDeviceData.DevicePolicyApplied = $activeSyncDeviceStatistics.DevicePolicyApplied
		    $activeSyncDeviceData.DevicePolicyApplicationStatus = $activeSyncDeviceStatistics.DevicePolicyApplicationStatus
		    $activeSyncDeviceData.Status = $activeSyncDeviceStatistics.Status
		    $activeSyncDeviceData.StatusNote = $activeSyncDeviceStatistics.StatusNote
		    $activeSyncDeviceData.IsRemoteWipeSupported = $activeSyncDeviceStatistics.IsRemoteWipeSupported
		    $activeSyncDeviceData.DeviceWipeSentTime = $activeSyncDeviceStatistics.DeviceWipeSentTime
		    $activeSyncDeviceData.DeviceWipeRequestTime = $activeSyncDeviceStatistics.DeviceWipeRequestTime
		    $activeSyncDeviceData.DeviceWipeAckTime = $activeSyncDeviceStatistics.DeviceWipeAckTime
		    $activeSyncDeviceData.NumberOfFoldersSynced = $activeSyncDeviceStatistics.NumberOfFoldersSynced
		    $activeSyncDeviceData.LastDeviceWipeRequestor = $activeSyncDeviceStatistics.LastDeviceWipeRequestor
            $activeSyncDeviceData.DeviceFriendlyName = $activeSyncDeviceStatistics.DeviceFriendlyName
	    }
	    $listActiveSyncDeviceData.Add($activeSyncDeviceData)
    }

	$mobiledevices = $listActiveSyncDeviceData
}
catch
{
    return $_.Exception.Message
}
finally
{
    if ($ic -ne $null) { $ic.Dispose() }
}
$splitter.Title= 'Servers'
$splitter
$servers
$splitter.Title= 'Users'
$splitter
$users
$splitter.Title= 'Groups'
$splitter
$groups
$splitter.Title= 'Mailboxes'
$splitter
$mailboxes
$splitter.Title= 'MailboxStatistics'
$splitter
$mailboxstatistics
$splitter.Title= 'Licenses'
$splitter
$licenses
$splitter.Title= 'LicenseUsers'
$splitter 
$licenseusers
$splitter.Title= 'MailboxDatabases'
$splitter
$databases
$splitter.Title= 'CasMailboxes'
$splitter
$casmailboxes
$splitter.Title= 'MobileDevices'
$splitter
$mobiledevices
$true
";
        #endregion
    }
}
