using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Office365
{
	/// <summary>
	/// Check Prerequisites for Office365
	/// </summary>
	public class Office365PrerequisitesResult
	{
		bool isSucces = false;
		readonly List<string> errors = new List<string>();

		public bool Success { get => isSucces; set => isSucces = value; }
		public List<string> Errors => errors;
	}

	/// <summary>
	/// Scan results from Office365
	/// </summary>
	public class Office365ScanResult
	{
		readonly List<Office365Organization> organizations = new List<Office365Organization>();
		readonly List<string> scanningTargetErrors = new List<string>();
		readonly List<Error> errors = new List<Error>();

		public List<Office365Organization> Organizations => organizations;
		public List<string> ScanningTargetErrors => scanningTargetErrors;
		public List<Error> Errors => errors;
	}

	/// <summary>
	/// Powershell scripts for the prerequisites and scanning of 0365.
	/// </summary>
	public static class Office365Scripts
	{
		public static readonly string RebootCheckCall =
@"try
{
    Invoke-RebootCheck
}
catch
{
    #older powershell doesn't support rebootcheck functions
}
";
		public static readonly string RebootCheckFunction =
@"function Invoke-RebootCheck {
    $result = [PSCustomObject]@{
        ""CBSRebootPending""   = $false
        ""WURebootRequired""   = $false
        ""IsServerManager""    = $false
        ""IsUNCAccessible""    = $false
        ""PendingFileRenameOperations"" = $false
    }
    # Get total time since last reboot
    $RebootTimeInHours = ((Get-Date) - (Get-CimInstance Win32_OperatingSystem | Select-Object -ExpandProperty LastBootUpTime)).TotalHours

    # Retrieve a list of possible reboot keys, then loop through and search for required file(s)/key(s)
    $KeyList = @(Get-ChildItem ""HKLM:SOFTWARE\Microsoft\Windows\CurrentVersion\Component Based Servicing"" -ErrorAction SilentlyContinue | ForEach-Object { $_.Property }) -join ','

    # Retrieve Windows version and product type information
    $WindowsVersion = [version](Get-CimInstance Win32_OperatingSystem | Select-Object -ExpandProperty version)
    $ProductType = Get-CimInstance Win32_OperatingSystem | Select-Object -ExpandProperty ProductType

    # Windows 8.1/Windows Server 2012 R2 (v6.3.x) or higher
    $IsSEVOrHigher = $WindowsVersion -ge [version]""6.3""
    # 3 indicates a server and 1 indicates a workstation product type
    $IsServerOS = $ProductType -eq 3

    if ($KeyList -like '*RepairPending*') {}
    if ($KeyList -like '*PackagesPending*') {$result.CBSRebootPending = $true}

    $item = Get-Item -Path HKLM:\SOFTWARE\Microsoft\windows\CurrentVersion\WindowsUpdate\Auto` Update\RebootRequired -ErrorAction SilentlyContinue

    if ($null -ne $item) {
        #$result.WURebootRequired = $true
    } else {}

    $ItemFilter = '*DetectionState', '*DetectionStartTime', '*ExclusiveScanStartState', '*ActiveScanSource'
    $ItemComputerNameActiveCaption = Get-Item -Path 'HKLM:\SYSTEM\CurrentControlSet\Control\ComputerName\ActiveComputerName' -ErrorAction SilentlyContinue

    if ($IsSEVOrHigher) {
        $ItemAutoUpdate = Get-Item -Path 'HKLM:\Software\Microsoft\Windows\CurrentVersion\WindowsUpdate\Auto Update' -ErrorAction SilentlyContinue | ForEach-Object { $_.Property }
        $IsItemRebootRequired = $ItemAutoUpdate -contains 'RebootRequired'
        if ($IsItemRebootRequired) {}
    }

    if ($IsServerOS) {
        # Check if server is in Server Manager or is used as a DSC Push/Pull server
        $ItemCurrentConfigurationRebootKey = Get-Item -Path 'HKLM:\SOFTWARE\Microsoft\Windows\CurrentVersion\Component Based Servicing\TrustedInstaller' -ErrorAction SilentlyContinue

        $IsItemCurrentConfigurationRebootKey = $null -ne $ItemCurrentConfigurationRebootKey

        if ($IsItemCurrentConfigurationRebootKey) {
            $result.IsServerManager = $true
            $IsServerManager = $result.IsServerManager
        } else {}
        $ItemNewDscPkuRebootRequired = Get-Item -Path 'HKLM:\SYSTEM\CurrentControlSet\services\dscservice' -ErrorAction SilentlyContinue
        $IsItemNewDscPkuRebootRequired = $null -ne $ItemNewDscPkuRebootRequired
        $NewDscPkuPendingReboot = $IsItemNewDscPkuRebootRequired

        if ($NewDscPkuPendingReboot) {}

        $ItemOldDscPkuRebootRequired = Get-Item -Path 'HKLM:\SOFTWARE\Microsoft\Windows\CurrentVersion\WindowsUpdate\Services\Pending' -ErrorAction SilentlyContinue
        $IsItemDscRebootRequired = $ItemOldDscPkuRebootRequired -and ($ItemOldDscPkuRebootRequired | Where-Object { $_.PSChildName -eq 'Microsoft.DesiredStateConfiguration' })
        $OldDscPkuPendingReboot = $null -ne $IsItemDscRebootRequired


        if ($OldDscPkuPendingReboot) {}
    }

    if (Test-Path 'HKLM:\Software\Microsoft\Windows\CurrentVersion\Component Based Servicing\RebootPending') {}

    if ($Is64) {
        $UncAccessible = Test-Path '\\localhost\admin$\Microsoft.NET\Framework64\v4.0.30319\ngen.exe' -PathType 'Leaf'
        $result.IsUNCAccessible = $true

        if ($UncAccessible) {
            $IODItems = @(
                (Get-Item -Path 'HKLM:SOFTWARE\Microsoft\Windows\CurrentVersion\Setup\OptionalComponents\*\*' -ErrorAction SilentlyContinue)
                (Get-Item -Path 'HKLM:SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Setup\OptionalComponents\*\*' -ErrorAction SilentlyContinue)
            ) | ForEach-Object { $_.Name }

            foreach ($IODItem in $IODItems) {
                $TPath = ""$($IODItem.Replace('HKEY_LOCAL_MACHINE\', 'HKLM:\'))\InProgress""
                if (Test-Path $TPath) {
                    $NMAssemblyItems = @()
                    Get-ItemProperty -Path $TPath | ForEach-Object {
                        $NMAssemblyItems += $_.PSObject.Properties |
                            Where-Object { $_.Value -like '*ngen.exe ExecuteQueuedItems*' } |
                            ForEach-Object { $_.Name }
                    }
                }
            }

            foreach ($Item in $NMAssemblyItems) {
                $RegNetFrameworkPath = ""$($Item.Replace('HKEY_LOCAL_MACHINE', 'HKLM:'))""
                $RegNetFrameworkObj = (Get-ItemProperty (Split-Path $RegNetFrameworkPath))

                $RegNetFrameworkDirectory = (Split-Path $RegNetFrameworkObj.Path)
                $RegNetFrameworkDirectory = $RegNetFrameworkDirectory.Substring(3)
                $RegNetFrameworkFile = $RegNetFrameworkObj.Value
                $RegNetFrameworkPath = Join-Path ""\\localhost\admin$\"" (Join-Path $RegNetFrameworkDirectory $RegNetFrameworkFile)

                if (Test-Path $RegNetFrameworkPath) {}
            }
        }
    } else {
        $UncAccessible = Test-Path '\\localhost\admin$\Microsoft.NET\Framework\v4.0.30319\ngen.exe' -PathType 'Leaf'
        $result.IsUNCAccessible = $true

        if ($UncAccessible) {
            $IODItems = @(
                (Get-Item -Path 'HKLM:SOFTWARE\Microsoft\Windows\CurrentVersion\Setup\OptionalComponents\*\*' -ErrorAction SilentlyContinue)
            ) | ForEach-Object { $_.Name }

            foreach ($IODItem in $IODItems) {
                $TPath = ""$($IODItem.Replace('HKEY_LOCAL_MACHINE\', 'HKLM:\'))\InProgress""
                if (Test-Path $TPath) {
                    $NMAssemblyItems = @()
                    Get-ItemProperty -Path $TPath | ForEach-Object {
                        $NMAssemblyItems += $_.PSObject.Properties |
                            Where-Object { $_.Value -like '*ngen.exe ExecuteQueuedItems*' } |
                            ForEach-Object { $_.Name }
                    }
                }
            }

            foreach ($Item in $NMAssemblyItems) {
                $RegNetFrameworkPath = ""$($Item.Replace('HKEY_LOCAL_MACHINE', 'HKLM:'))""
                $RegNetFrameworkObj = (Get-ItemProperty (Split-Path $RegNetFrameworkPath))

                $RegNetFrameworkDirectory = (Split-Path $RegNetFrameworkObj.Path)
                $RegNetFrameworkDirectory = $RegNetFrameworkDirectory.Substring(3)
                $RegNetFrameworkFile = $RegNetFrameworkObj.Value
                $RegNetFrameworkPath = Join-Path ""\\localhost\admin$\"" (Join-Path $RegNetFrameworkDirectory $RegNetFrameworkFile)

                if (Test-Path $RegNetFrameworkPath) {}
            }
        }
    }

    # Check the PendingFileRenameOperations registry keys
    #[array]$RenameItemFilter = 'PendingFileRenameOperations', 'PendingFileRenameOperations2'
    [array]$RenameItemFilter = 'PendingFileRenameOperations'
    $RenameItemSessionManager = Get-Item -Path 'HKLM:\SYSTEM\CurrentControlSet\Control\Session Manager\' -ErrorAction SilentlyContinue | ForEach-Object { $_.Property }

    foreach ($Item in $RenameItemFilter) {
        if ($RenameItemSessionManager -contains $Item) {}
    }

    if ($result.CBSRebootPending -or
        $result.WURebootRequired -or
        $result.IsServerManager -or
        $result.NetFrameworkPendingReboot -or
        $result.PendingFileRenameOperations -or
        $result.NewDscPkuPendingReboot -or
        $result.OldDscPkuPendingReboot
    ) {
        Write-Output 'Reboot required'
    } else {}

    return $result
}
";

		/// <summary>
		/// Prerequisites to start powershell and rebootcheck
		/// </summary>
		public static readonly string PowershellCheck =
@"$commands.Clear()
$commands.Add('try{$PSVersionTable.PSVersion}catch{}')
$commands.Add(""" + Office365V2Scripts.RebootCheckCall + @""")
";

		/// <summary>
		/// Prerequisites for v1 of 0365 scanning, includes powershell check, rebootcheck and clearing
		/// </summary>
		public static readonly string Prerequisites =
@"$Error.Clear()

if (Get-Command Disconnect-ExchangeOnline -ErrorAction:SilentlyContinue) {
Disconnect-ExchangeOnline -Confirm:$false
} 

if (Get-Command Disconnect-MsolService -ErrorAction:SilentlyContinue) {
    Disconnect-MsolService 
}

if(Get-PSSession)
{
    Get-PSSession | Remove-PSSession
}

$AllOutputs = New-Object -TypeName System.Collections.ArrayList 

foreach ($command in $commands) {
    $objreg = Invoke-Expression $command 
    #if registry key not present or is not present on the scanning machine    
    if ($command.Contains(""Get-ItemProperty"") -and !$objreg) { 
        Write-Host ""No Result for Command: $command""
        $objreg = New-Object -TypeName System.Management.Automation.PSObject
    } 
    $i++
    $AllOutputs.Add($objreg) > $null
}  

$AllOutputs 
";

		public static readonly string Initiate =
@"#the cim cmdlet as of .net 4.0 does not work anymore on windows 2008 server. Assume all servers lower cript to use traditional method
try
{
    $is64 = (Get-CimInstance Win32_OperatingSystem).OSArchitecture -eq '64-bit'
    $useCim = (Get-CimInstance win32_operatingsystem).version -ge 6.1
}
catch 
{
    $is64 = (Get-WmiObject Win32_OperatingSystem).OSArchitecture -eq '64-bit'
    $useCim = $false
}

";

		/// <summary>
		/// Connection string to 0365 
		///
		/// </summary>
		public static readonly string Connection =
@"try
{
	$session = New-PSSession -ConfigurationName Microsoft.exchange -ConnectionUri https://outlook.office365.com/powershell-liveid/ -Credential $Credential·-Authentication:basic -AllowRedirection

	Import-PSSession $session -AllowClobber | Out-Null 
	Connect-MsolService -Credential $Credential 
}
catch
{
	#! Best if admin role
	Import-Module msonline
	Connect-MsolService -Credential $Credential

    #single tenant connect to outlook
	$session = New-PSSession -ConfigurationName Microsoft.exchange -ConnectionUri https://ps.outlook.com/powershell -Credential $Credential -Authentication Basic -AllowRedirection
	Import-PSSession $session -AllowClobber | Out-Null
}
";

		public static readonly string Disconnect =
@"try
{
Disconnect-ExchangeOnline -Confirm:$false
}
catch{}

try
{
Disconnect-MsolService
}
catch{}

try
{
Get-PSSession | Remove-PSSession
}
catch{}
";

		public static readonly string Organization =
@"Add-Type -AssemblyName System.Web

$shell = new-object -com ""Shell.Application""
$folder = $shell.Namespace(0x0011)
$folder.Items() | Where-Object {$_.Name -match ""Microsoft Solutions for Partners"" -or $_.Name -match ""Cloud Solution Provider""} | ForEach-Object {[System.Runtime.Interopservices.Marshal]::ReleaseComObject($_) | Out-Null; $_ = $null}

$GetCompanyInformation000 = Get-MsolCompanyInformation

$ListCompanyInformation = New-Object System.Collections.Generic.List[System.Management.Automation.PSObject]
foreach ($CompanyInformation in $GetCompanyInformation000) 
{
	$CompanyInformationData = $CompanyInformation
	$CompanyInformationData.Country = [System.Web.HttpUtility]::UrlEncode($CompanyInformationData.Country).Replace(""+"", "" "")
	$CompanyInformationData.City = [System.Web.HttpUtility]::UrlEncode($CompanyInformationData.City).Replace(""+"", "" "")
	$CompanyInformationData.CountryName = [System.Web.HttpUtility]::UrlEncode($CompanyInformationData.CountryName).Replace(""+"", "" "")
	$CompanyInformationData.PostalCode = [System.Web.HttpUtility]::UrlEncode($CompanyInformationData.PostalCode).Replace(""+"", "" "")
	$CompanyInformationData.State = [System.Web.HttpUtility]::UrlEncode($CompanyInformationData.State).Replace(""+"", "" "")
	$CompanyInformationData.Street = [System.Web.HttpUtility]::UrlEncode($CompanyInformationData.Street).Replace(""+"", "" "")
	$CompanyInformationData.TelephoneNumber = [System.Web.HttpUtility]::UrlEncode($CompanyInformationData.TelephoneNumber).Replace(""+"", "" "")
	$ListCompanyInformation.Add($CompanyInformationData)
}

$Splitter.Title = 'Organization'
$Splitter
$ListCompanyInformation
";

		public static readonly string Users =
@"$Splitter.Title = 'Users'
$Splitter
Get-MsolUser -All | select -Property UserPrincipalName, ObjectId, DisplayName, BlockCredential, City, Department, Country, Fax, FirstName, StreetAddress, LastName, LastDirSyncTime, LastPasswordChangeTimestamp, LicenseReconciliationNeeded, MobilePhone, Office, PhoneNumber, PostalCode, PreferredLanguage, PSComputerName, RunspaceId, State, StrongAuthenticationRequirements, StrongPasswordRequired, AlternateEmailAddresses, DirSyncEnabled
";

		public static readonly string ExtraUserData =
@"
trap [Exception] {
    $myError = $_.Exception.GetType().Name.ToString()
    write-Host $myError
    continue
}
@($users) | ForEach-Object {
    $d = (Get-MsolUser -UserPrincipalName $_.UserPrincipalName)
    foreach($p in $d.psObject.Properties)
    {
        add-member -InputObject $_ -NotePropertyName $p.Name -NotePropertyValue $p.Value -Force
    }
  }
$users";

		public static readonly string Domains =
@"$Splitter.Title = 'Domains'
$Splitter
Get-MsolDomain | Where-Object { $_.status -eq ""Verified"" } | select -Property Name, Capabilities, ForceDefault, Roles, Status, SupportedServices, VerificationMethod, IsDefault, IsInitial, IsRoot
";

		public static readonly string Administrators =
@"$Splitter.Title = 'Administrators'
$Splitter
$roles = ""GlobalAdmin"",""PartnerTier1Support"",""PartnerTier2Support""
foreach ($role in $roles) {
     Write-Progress -Activity ""Getting users"" -Status ""$role""
     $msg = Get-MsolRoleMember -RoleMemberType User -RoleObjectId ((get-Msolrole -RoleName $role).ObjectId)
     foreach ($user in $msg) {
         $user | Select @{N='Role'; e={$role}}, EmailAddress, LastDirSyncTime, WhenCreated
         Write-Progress -Activity ""Getting users"" -Status ""$role""
     }
 }
";

		public static readonly string Groups =
@"$NoMembers = '(| (mailnickname=sharepointaccessgroup*)(mailnickname=sharing*)(mailnickname=yammer-network*)(mailnickname=runtimeprovisioneduniversalgroup*)(DisplayName=All Company)(DisplayName=a12258*)(DisplayName=All Ralvorix)(DisplayName=·)(DisplayName=○)(DisplayName=∙)(DisplayName=•)(DisplayName=◡)(DisplayName=ツ)(DisplayName=☺)(DisplayName=😊)(DisplayName=☻)(DisplayName=◊)(DisplayName=[)(DisplayName=^)(DisplayName=¨)(DisplayName=\[\])(Description=You have opted out of email to this group.)(Description=Enables the ability to access and edit files. Used only for DLP detection purposes.))'
$filter = ""((resourceProvisioningOptions/Any(x:x eq 'Team')) or groupTypes/any(c:c eq 'Unified') or ((not(mailnickname eq 'modernNamingPolicy.blockedWords.dataFile')) and $NoMembers))""
$groups = Get-Groups -filter $filter

$Splitter.Title = 'Groups'
$Splitter
$groups

$addedGroups = new-object System.Collections.Generic.HashSet[string]
$groupData = New-Object System.Collections.Generic.List[System.Management.Automation.PSObject]

function Resolve-NestedTeamGroups($groups)
{
	[Nullable[System.Management.Automation.ActionPreference]]$ErrorActionPreference = $ErrorActionPreference
	if(!$ErrorActionPreference) {$ErrorActionPreference = 'Continue'}

	foreach ($curgroup in $groups)
	{
		if($addedGroups.contains(""parent"" + $curgroup)){
			continue;
		}

		try
		{
			$nestedGroups = $null
			$members = $null
			$nestedGroups = Get-Groups -filter ""parentGroupId eq '$($curgroup)' and resourceProvisioningOptions/Any(x:x eq 'Team')""
			$groupIsUp2Date = $false

			#skip adding members for this group if there are child groups present. 
			#These will be enumerated nested on their own. 
			#Take into the account the scenario where the group is no longer updated due to parent<>child relationship loss
			if($nestedGroups -ne $null -and $nestedGroups.Count -gt 0)
			{
				if($addedGroups.contains($curgroup)){
					Write-Host ""Group already added, skipping $curgroup""
					continue
				}
			}
			else
			{
				#added groups can have multiple ParentOrChildRelationShipType's so can't break out on detection of $curgroup
				if($addedGroups.contains($curgroup)){
					Write-Host ""Group already up to date, skipping Enumeration""
					$groupIsUp2Date = $true
				}
				else{ 
				Write-Progress -Activity ""Get-TeamMembers(""+$curgroup +"")"" -Status 'Calling'
				$members = Get-TeamMembers -id $curgroup 
				Write-Progress -Activity ""Get-TeamMembers(""+$curgroup +"")""  -Status 'Calling'
				}
			}

			If ($members -ne $null)
			{
				# Assign membership as member of groups
				foreach ( $member in $members )
				{
					$member | Add-Member -type NoteProperty -name groupId -value $curgroup
					#DirSyncEnabled not supported in azuread module ..
					$member | Add-Member -type NoteProperty -name DirSyncEnabled -value $null

					if( $member.roles -ne $null -AND $member.roles.Length -gt 0 )
					{
						$member | Add-Member -type NoteProperty -name role -value ""owner""
					}

					$groupData.Add($member)
				}
			}

            $children = $null
            $parents = $null

			if($nestedGroups.Length -gt 0)
			{
				Write-Host ""Next iteration of group nesting: found subgroups of "" $curgroup
				#Add child to parent
				try{$children = Get-GroupMemberGroups -id $curgroup}catch{}

				if($children -ne $null)
				{	
					foreach($currentchild in $children)
					{
						$groupData.Add([PSCustomObject] @{ groupId = $currentchild; ParentOrChildRelationshipType = 'Child'; parentGroupId = $curgroup })
					}
				}
				
				#Add parent to child
			   try{$parents = Get-GroupMemberOf -id $curgroup}catch{}
			   if($parents -ne $null)
			   {
					foreach($parent in $parents)
					{
						$groupData.Add([PSCustomObject] @{ groupId = $curgroup; ParentOrChildRelationshipType = 'Parent'; parentGroupId = $parent })
					}
			   }

				$additionalGroups = @($nestedGroups | Where-Object {$_ -NotIn $groups})

				# Assign child and parent relationship per group
				foreach ( $childsParent in $nestedGroups )
				{
					$groupData.Add([PSCustomObject] @{ groupId = $curgroup; ParentOrChildRelationshipType = 'Child'; parentGroupId = $childsParent })
				}

				if( $childsParent -ne $null -AND $childsParent.Length -gt 0)
				{
					$groupData.Add([PSCustomObject] @{ groupId = $curgroup; ParentOrChildRelationshipType = 'Parent'; parentGroupId = $childsParent })
				} 

				Resolve-NestedTeamGroups $additionalGroups
			}

			#if the group has already been added, then it was added as either parent(1) or child(2).
			#Now added on the other scenario - child(1) or parent(2). Don't add empty memberships.
			if( $members -ne $null -or $nestedgroups.length -gt 0 -or $parents -ne $null -or $children -ne $null){
				$newGroupChild = $true
				if(($addedGroups.contains($curgroup)))
				{
						$newGroupChild = $false
						if($members -eq $null)
						{
							$newGroupChild = $true
						}
				}
					$addedGroups.Add($curgroup)
					if($newGroupChild -and $groupIsUp2Date -eq $false)
					{
						Write-Host ""New group added: "" $curgroup
						#add empty data to represent group
						$groupMemberShipObject = [PSCustomObject] @{
						groupId = $curgroup
						#DirSyncEnabled not supported in azuread module ..
						DirSyncEnabled = $null
						}
						$groupData.Add($groupMemberShipObject)     
					}
				}
			}
			catch {
				write-host $Error
			}
		}
    }


Resolve-NestedTeamGroups($groups)

$groupData;";

		public static readonly string Mailboxes =
@"
function Get-GroupMembers($groupName, $groupType)
{
	[Nullable[System.Management.Automation.ActionPreference]]$ErrorActionPreference = $ErrorActionPreference
    if(!$ErrorActionPreference) {$ErrorActionPreference = 'Continue'}
	$members = New-Object System.Collections.Generic.List[System.Management.Automation.PSObject]

	try
	{
		$getGroupMembers = Get-DistributionGroupMember -ErrorAction:Continue -ResultSize Unlimited -Identity $groupName | Select-Object Name, Alias, PrimarySmtpAddress, RecipientType 
		Duplicateerrors
	}
	catch
	{
		try
		{
			$getGroupMembers = Get-DistributionGroupMember -ErrorAction:Continue -ResultSize Unlimited -Identity $groupName -DomainController $_.ExceptionMessage | Select-Object Name, Alias, PrimarySmtpAddress, RecipientType 
			DuplicateerrORS
		}
		catch 
		{
			Write-Host ""Retry failed""
		}
	}

	if ($getGroupMembers)
	{
		foreach ($groupMember in @($getGroupMembers))
		{
			$groupMemberObject = [PSCustomObject] @{
				#remove duplicates with Name, Alias, Recipient type, etc. Shouldn't be required since Name is unique
				#However, exchange allows Users,Contacts and Distribution groups to have unlimited duplicates.
				distributionGroupName = $groupName
				distributionGroupType = $groupType
				memberName = $groupMember.Alias
				emailAddress = $groupMember.PrimarySmtpAddress
			}
			$members.Add($groupMemberObject)            
		}
	}

	return $members;
}

function DuplicateErrors
{
	if($Error.Count){
		$errorType = $Error[0].Exception.GetType().Fullname

		if($errortype -match ""DuplicateRecipientException"")
		{
			for($count=$Error.count-1;$count -ge 0;$count--)
			{
				if($Error[$count].FullyQualifiedErrorId -match ""MessageSubmission"")
				{
					$Error.RemoveAt($count)
				}
			}
		}
	}
}

function DuplicateErrorsInit($item)
{
     #does not apply to group
}
";

		public static readonly string Licenses =
@"$Splitter.Title = 'Licenses'
$Splitter
Get-MsolAccountSKU | select -Property AccountName, AccountSkuId, ActiveUnits, ConsumedUnits, MoreInfo, TargetClass, WarningUnits, AccountObjectId
";

		public static readonly string Contacts =
@"$Splitter.Title = 'Contacts'
$Splitter
Get-MsolContact -All | select -Property AlternateEmailAddresses, DisplayName, DistinguishedName, FirstName, LastName, LastDirSyncTime, LastPasswordChangeTimestamp, LicenseReconciliationNeeded, Fax, PhoneNumber, PostalCode, PreferredLanguage, PSComputerName, RunspaceId, UserPrincipalName
";

		public static readonly string GetRegistryValues =
@"$Splitter.Title = 'RegistryValues'
$Splitter

$viewValueKey = ""Distribution Group Scope""
$createValueKey = ""Viewable Distribution Group""

$serverPath = ""none""

$createValue = ""all""
$viewValue = ""all""

if($is64)
{
   $exchInstall = ""SOFTWARE\Wow6432Node\Microsoft\ExchangeServer\v15\Setup""
}
else
{
	$exchInstall = ""SOFTWARE\Microsoft\ExchangeServer\v15\Setup""
}
$currentKeyLocation = ""HKLM:$exchInstall""
$keyValues = Get-ItemProperty $currentKeyLocation

$keyValues
";

		public static readonly string GetMobileDevicesUnlimitedWithStatistics =
@"
$ActiveSyncDevices = Get-MobileDevice -ResultSize Unlimited | Select-Object -Property Identity, FriendlyName, DeviceFriendlyName, Name, 
		DeviceId, Guid, DeviceImei, DeviceTelephoneNumber, DeviceMobileOperator, DeviceOS, DeviceOSLanguage, 
		DeviceType, DeviceUserAgent, DeviceModel, UserDisplayName, OrganizationId, DeviceActiveSyncVersion, 
		FirstSyncTime, WhenCreatedUTC, WhenChangedUTC, LastPingHeartbeat, LastSyncAttemptTime, LastSuccessSync, 
		LastPolicyUpdateTime, DevicePolicyApplied, DevicePolicyApplicationStatus, Status, StatusNote, 
		IsRemoteWipeSupported, DeviceWipeSentTime, DeviceWipeRequestTime, DeviceWipeAckTime, ClientType, 
		DeviceAccessState, DeviceAccessStateReason, DevicePhoneNumber, NumberOfFoldersSynced, LastDeviceWipeRequestor
        
        

            $ListActiveSyncDeviceData = New-Object System.Collections.Generic.List[System.Management.Automation.PSObject]
            ForEach ($ActiveSyncDevice in $ActiveSyncDevices) 
            {
	            $ActiveSyncDeviceData = $ActiveSyncDevice
	            $ActiveSyncDeviceData.DeviceFriendlyName = $ActiveSyncDeviceData.FriendlyName
                [string]$ActiveSyncDeviceDataGuid = $ActiveSyncDeviceData.Guid

	            $ActiveSyncDeviceStatistics = Get-MobileDeviceStatistics $ActiveSyncDeviceDataGuid -WarningAction:silentlycontinue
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
            
            ";

		public static readonly string GetMobileDevicesLimitedWithStatistics =
@"
$ActiveSyncDevices = Get-MobileDevice -ResultSize Unlimited | Select-Object -Property Identity, FriendlyName, DeviceFriendlyName, Name, 
		DeviceId, Guid, DeviceImei, DeviceTelephoneNumber, DeviceMobileOperator, DeviceOS, DeviceOSLanguage, 
		DeviceType, DeviceUserAgent, DeviceModel, UserDisplayName, OrganizationId, DeviceActiveSyncVersion, 
		FirstSyncTime, WhenCreatedUTC, WhenChangedUTC, LastPingHeartbeat, LastSyncAttemptTime, LastSuccessSync, 
		LastPolicyUpdateTime, DevicePolicyApplied, DevicePolicyApplicationStatus, Status, StatusNote, 
		IsRemoteWipeSupported, DeviceWipeSentTime, DeviceWipeRequestTime, DeviceWipeAckTime, ClientType, 
		DeviceAccessState, DeviceAccessStateReason, DevicePhoneNumber, NumberOfFoldersSynced, LastDeviceWipeRequestor
        
        

            $ListActiveSyncDeviceData = New-Object System.Collections.Generic.List[System.Management.Automation.PSObject]
            ForEach ($ActiveSyncDevice in $ActiveSyncDevices) 
            {
	            $ActiveSyncDeviceData = $ActiveSyncDevice
	            $ActiveSyncDeviceData.DeviceFriendlyName = $ActiveSyncDeviceData.FriendlyName
                [string]$ActiveSyncDeviceDataGuid = $ActiveSyncDeviceData.Guid

	            $ActiveSyncDeviceStatistics = Get-MobileDeviceStatistics $ActiveSyncDeviceDataGuid -WarningAction:silentlycontinue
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
            $ListActiveSyncDeviceData
            
            ";

		public static readonly string GetMobileDevicesUnlimited =
@"$Splitter.Title = 'MobileDevices'
$Splitter
Get-MobileDevice -ResultSize Unlimited | Select-Object -Property Identity, FriendlyName, DeviceFriendlyName, Name, DeviceId, Guid, DeviceImei, DeviceTelephoneNumber, DeviceMobileOperator, DeviceOS, DeviceOSLanguage, DeviceType, DeviceUserAgent, DeviceModel, UserDisplayName, OrganizationId, DeviceActiveSyncVersion
";

		public static readonly string GetMobileDevicesLimited =
@"Get-MobileDevice -ResultSize Unlimited | Select-Object -Property Identity, FriendlyName, DeviceFriendlyName, Name, DeviceId, Guid, DeviceImei, DeviceTelephoneNumber, DeviceMobileOperator, DeviceOS, DeviceOSLanguage, DeviceType, DeviceUserAgent, DeviceModel, UserDisplayName, OrganizationId, DeviceActiveSyncVersion
";

		public const string ResultSizeUnlimited = @" -ResultSize Unlimited ";
		public const string GetMobileDevices000SelectProperties =
@" | select -Property Identity, FriendlyName, DeviceFriendlyName, Name, 
		    DeviceId, Guid, DeviceImei, DeviceTelephoneNumber, DeviceMobileOperator, DeviceOS, DeviceOSLanguage, 
		    DeviceType, DeviceUserAgent, DeviceModel, UserDisplayName, OrganizationId, DeviceActiveSyncVersion, 
		    FirstSyncTime, WhenCreatedUTC, WhenChangedUTC, LastPingHeartbeat, LastSyncAttemptTime, LastSuccessSync, 
		    LastPolicyUpdateTime, DevicePolicyApplied, DevicePolicyApplicationStatus, Status, StatusNote, 
		    IsRemoteWipeSupported, DeviceWipeSentTime, DeviceWipeRequestTime, DeviceWipeAckTime, ClientType, 
		    DeviceAccessState, DeviceAccessStateReason, DevicePhoneNumber, NumberOfFoldersSynced, LastDeviceWipeRequestor
        
        ";

		public const string GetMobileDevices000Statistics =
@"

            $ListActiveSyncDeviceData = New-Object System.Collections.Generic.List[System.Management.Automation.PSObject]
            ForEach ($ActiveSyncDevice in $ActiveSyncDevices) 
            {
	            $ActiveSyncDeviceData = $ActiveSyncDevice
	            $ActiveSyncDeviceData.DeviceFriendlyName = $ActiveSyncDeviceData.FriendlyName
                [string]$ActiveSyncDeviceDataGuid = $ActiveSyncDeviceData.Guid

	            $ActiveSyncDeviceStatistics = Get-MobileDeviceStatistics $ActiveSyncDeviceDataGuid -WarningAction:silentlycontinue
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
            
            ";
	}
}
