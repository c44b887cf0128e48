namespace Ralvorix.Service.Domain.Office365
{
	public class Office365V2ScanningProperties
	{
		string serverName;
		bool is64BitServer;

		public Office365V2ScanningProperties()
		{

		}

		public string ServerName
		{
			get { return serverName; }
			set { serverName = value; }
		}

		public bool Is64BitServer
		{
			get { return is64BitServer; }
			set { is64BitServer = value; }
		}
	}
	
	/// <summary>
	/// Powershell scripts for the prerequisites and scanning of 0365.
	/// </summary>
	public static class Office365V2Scripts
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
$commands.Add(""" + RebootCheckCall + @""")
";

		/// <summary>
		/// Prerequisites for v2 of 0365 scanning, includes powershell check, rebootcheck and clearing
		/// </summary>
		public static readonly string Prerequisites =
@"$Error.Clear()

if (Get-Command Disconnect-ExchangeOnline -ErrorAction:SilentlyContinue) {
Disconnect-ExchangeOnline -Confirm:$false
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

		/// <summary>
		/// Connection string to O365 v2
		///
		/// </summary>
		public static readonly string Connection =
@"Install-Module ExchangeOnlineManagement -Scope CurrentUser -Force
Import-Module ExchangeOnlineManagement
Connect-ExchangeOnline -Credential $Credential
";

		/// <summary>
		/// Connection string to 0365 if new environments are supported
		///
		/// </summary>
		public static readonly string ConnectionIncludingEnvironmentName =
@"{0}
Connect-ExchangeOnline -Credential $Credential -ExchangeEnvironmentName {1}
";

		public static readonly string Disconnect =
@"try
{
Disconnect-ExchangeOnline -Confirm:$false
}
catch{}
";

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
		DuplicateerrORS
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

function Create-GroupSearchingScopeFilter
{
	[Nullable[System.Management.Automation.ActionPreference]]$ErrorActionPreference = $ErrorActionPreference
	if(!$ErrorActionPreference) {$ErrorActionPreference = 'Continue'}

	$viewValueKey = ""Distribution Group Scope""
	$createValueKey = ""Viewable Distribution Group""

	$serverPath = ""none""

	$createValue = ""all""
	$viewValue = ""all""
	try
    {
        if($is64)
        {
           $exchInstall = ""SOFTWARE\Wow6432Node\Microsoft\ExchangeServer\v15\Setup""
        }
        else
        {
	        $exchInstall = ""SOFTWARE\Microsoft\ExchangeServer\v15\Setup""
        }
        $currentKeyLocation = ""HKLM:$exchInstall""
	    try
	    {
            $keyValues = Get-ItemProperty $currentKeyLocation
            $viewValue = $keyValues.$viewValueKey
            $createValue = $keyValues.$createValueKey

	    }
	    catch [Exception] 
	    {
    		write-host $Error 
	    }

	    $currentKeyLocation = ""HKLM:$exchInstall\$serverPath""

	    try
	    {
            $keyValues = Get-ItemProperty $currentKeyLocation
            if($keyValues -ne $null){
                $viewValue = $keyValues.$viewValueKey
                $createValue = $keyValues.$createValueKey
            }

        }
	    catch [Exception] 
	    {
    		write-host $Error 
	    }

        if(""$viewValue"" -ne ""all"") 
	    {
    		$stringBuilder = New-Object System.Text.StringBuilder

		    #trim to support ',' 
		    $readScopes = $viewValue.Split(',')
		    $writeScopes = $createValue.Split(',')
		    $allScopes = New-Object System.Collections.Generic.List[object] 
		    $allScopes.AddRange($readScopes);

		    foreach($writeScope in $writeScopes)
		    {
			    if(!$allScopes.Contains($writeScope))
			    {
				    $allScopes.Add($writeScope);
			    }
		    }
    		
		    $scopeGuids = $allScopes.ToArray()

		    if($scopeGuids.count -gt 0)
		    {
			    foreach($scopeGuid in $scopeGuids)
			    {
				    $scopeGuid = $scopeGuid.Trim()
				    if($readScopes.Contains($scopeGuid.Trim())){}
				    if($stringBuilder.Length -gt 0) {[void]$stringBuilder.Append("" -or "")}

				    #copied from the create-dynamic-distributionGroup powershell script. Uses identity and department instead of only department.
				    [void]$stringBuilder.Append($($scopeGuid).Replace(""{0}"", """"""""+$guidObject.Guid+""""""""))
			    }
            
			    $scope = $stringBuilder.ToString()
			    $objScope = new-object System.Management.Automation.PSObject
			    $objScope | add-member -membertype NoteProperty -name ScopeArray -value @($scopeGuids)
			    return $objScope
		    }
	    }

        return
    }
    catch
    {
        write-host $Error 
    }
}

function Get-Groups($filter)
{
	[Nullable[System.Management.Automation.ActionPreference]]$ErrorActionPreference = $ErrorActionPreference
	if(!$ErrorActionPreference) {$ErrorActionPreference = 'Continue'}
	
 	$guidObject = new-object System.Management.Automation.PSObject
	$scopeObject = Create-GroupSearchingScopeFilter

	#remove the filter condition that is equal to distinguishedname. Distinguishedname="""". mailnickname=*. 
	#This will destroy the search filter behavior of the ms graph. check: https://learn.microsoft.com/en-us/graph/filter-query-parameter?tabs=http
	if($filter.StartsWith(""((""))
	{
		if($filter.EndsWith(""))""))
		{
			$filter = $filter.Substring(1, $filter.length -2)
		}
	}

	$groups = New-Object System.Collections.Generic.HashSet[string]

	try
	{
        #test with 'groupTypes/any(c:c+eq+'Unified')'
		$filter = [uri]::EscapeDataString($filter);
        $filter = ""`$filter=$filter""

		$nextLink = ""https://graph.microsoft.com/v1.0/groups?$($filter)&`$select=id""

		while($nextLink) {
			$resp2 = Invoke-MSGraphRequest -HttpMethod GET -Url $nextLink
			foreach ($group in $resp2.value) {
				$groups.Add($group.id) > $null
			}

			if(![string]::IsNullOrWhiteSpace($resp2.'@odata.nextLink')) {
				$nextLink = $resp2.'@odata.nextLink'
			} else {
				$nextLink = """"
			}
		}

		return $groups
	}
	catch
	{
		$errorMessage = $_.Exception.Message
		$fullyQualifiedErrorId = $_.FullyQualifiedErrorId

		Write-Host ""Get-Groups failed with error message: $($errorMessage)..""
		Write-Host ""Get-Groups failed with error message: $($fullyQualifiedErrorId)..""
	}
}

function MatchScope($object, $scopeObject)
{
    [Nullable[System.Management.Automation.ActionPreference]]$ErrorActionPreference = $ErrorActionPreference
	if(!$ErrorActionPreference) {$ErrorActionPreference = 'SilentlyContinue'}

	#no filter, match = true;
	if($scopeObject -eq $null){return $true}

    $serverConnect ='{0}'
	$scopeMatch = $false
	
	if($scopeObject.HardScopeArray -ne $null)
	{
		foreach($scopeItem in $scopeObject.HardScopeArray)
		{
			$scopeItems = $scopeItem.Split([string[]]""&"", [StringSplitOptions]::RemoveEmptyEntries)

			if($scopeItems.Length -gt 1)
			{
				foreach($scopeItemComponent in $scopeItems)
				{
					$scopeComponentValue = $scopeItemComponent.Split(""="", [StringSplitOptions]::RemoveEmptyEntries)[$idx]
					if($scopeComponentValue.Length -gt 1)
					{
                        if($scopeComponentValue.Trim() -ieq ""Department"")
                        {
					        $departmentFilterValue = $filterValueArray[$idx+1]
					        $departmentFilterValueContains = $departmentFilterValue.Contains($object.Department)
					        if(!$departmentFilterValueContains) # -notlike $departmentFilterValue)
					        {
						        break;
					        }
				        }
                        if($scopeComponentValue.Trim() -ieq ""CountryOrRegion"")
                        {
					        $crFilterValue = $filterValueArray[$idx+1]
					        $crFilterValueContains = $crFilterValue.Contains($object.Country)
					        if (!$crFilterValueContains) # -notlike $crFilterValue)
					        {
						        break;
					        }
				        }

                        if($scopeComponentValue.Trim() -ieq ""Company"")
                        {
					        $companyFilterValue = $filterValueArray[$idx+1]
					        $companyFilterValueContains = $companyFilterValue.Contains($object.Company)
					        if (!$companyFilterValueContains) # -notlike $companyFilterValue)
					        {
						        break;
					        }
				        }
                        if($scopeComponentValue.Trim() -ieq ""StateOrProvince"" -or $scopeComponentValue.Trim() -ieq ""State"") 
                        {
					        $stateFilterValue = $filterValueArray[$idx+1]
					        $stateFilterValueContains = $stateFilterValue.Contains($object.State)
					        if(!$stateFilterValueContains) # -notlike $stateFilterValue)
					        {
						        break;}
				        }
					}
				}
			}
			else
			{
				$scopeObjectGuid = $guidObject.Guid
				if($scopeObjectGuid -eq $null){return $false}

				$scopeItem = $scopeItem.Replace($serverConnect, $scopeObjectGuid)

				$itemValue = $scopeItem.Split(""="", [StringSplitOptions]::RemoveEmptyEntries)[$idx]
				$itemFilter = $scopeItem.Split(""="", [StringSplitOptions]::RemoveEmptyEntries)[$idx+1]
				$match = $false

				if($itemValue.Replace(""-ieq"", """").Trim() -ieq ""Department"")
				{
					$itemValue = $itemValue.Replace(""-ieq"", """").Trim()
					$match = MatchDynamicFilterString $itemValue $itemFilter $object.Department
				}
                else
                {
					if($itemValue.Replace(""-ieq"", """").Trim() -ieq ""Company"")
					{
						$itemValue = $itemValue.Replace(""-ieq"", """").Trim()
						$match = MatchDynamicFilterString $itemValue $itemFilter $object.Company
					}
					else
					{
						if($itemValue.Replace(""-ieq"", """").Trim() -ieq ""StateOrProvince"" -or $itemValue.Replace(""-ieq"", """").Trim() -ieq ""State"")
						{
							$itemValue = $itemValue.Replace(""-ieq"", """").Trim()
							$match = MatchDynamicFilterString $itemValue $itemFilter $object.State
						}
					}
                }

				if($match)  
				{
					$scopeMatch =$true
					break
				}
			}
		}
    }

    if($scopeObject.ScopeArray -ne $null)
    {
		foreach($scopeItem in $scopeObject.ScopeArray)
		{
			$tempScopeObject = New-Object System.Management.Automation.PSObject

            foreach ($Item in $scopeItem.Replace(""&"", [Environment]::NewLine).Replace(""-ieq"", """").Replace(""-eq"", """").Split([Environment]::NewLine).Trim())
            {
                    $key,$value = $Item -split '='
                    if($value -ne $null -AND $key -ne $null){
                        if($value.StartsWith(""'"") -and $value.EndsWith(""'""))
                        {
                                $value = $value.Substring(1,$value.Length-2)
                        }
                        #equal operator will force 'value' instead of value
                        $tempScopeObject | Add-Member -Type NoteProperty -Name $key -Value $value
                    }
                    else
                    {                            
                            if($key -ne $null)
                            {
                                if(!$key.Contains(""}""))
                                {
                                    $tempScopeObject | Add-Member -Type NoteProperty -Name $key -Value $null
                                }
                            }
                     }
            }

			$match = $true

			foreach($property in $tempScopeObject.PSObject.Properties)
			{

				if($property.Value -ne $null -AND $property.Value.Length -gt 0)
				{
				
                    if($property.Value.Contains(""CustomAttribute""))
                    {
                        $customAttributeName = $property.Value.ToString().Trim().Split("""""""")[7]
                        $customAttributeValues = $property.Value.ToString().Split(""`${""+"")(1).Replace(""}"", ""'"").Replace(""-like"", ""=='*' + "").Replace(""-notlike"", ""!='*' + "").Trim().Split(""'"")(2)
                        
                        $customValue = $(Invoke-Expression (""`$object.""+$customAttributeName.Trim()))
                        $customValue

                            if($customValue -ne $null)
                            {
                                foreach($customAttributeValue in $customAttributeValues)
                                {
                                    $customAttributeValue = $customAttributeValue.Trim()
                                    if(Invoke-Expression ($customAttributeValue+"" '*'""))
                                    {
                                        $match = $false
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                foreach($customAttributeValue in $customAttributeValues)
                                {
                                    $customAttributeValue = $customAttributeValue.Trim()

                                    #exclusion rather than inclusive
                                    if(Invoke-Expression ($customAttributeValue+"" '*'""))
                                    {
                                        $match = $false
                                        break;
                                    }
                                }
                            }
                    }
                    else
                    {
                        $propertyValuesOperator = $property.Value.Replace(""-"", ""#"").Split(""#"")[1].Split("" "")[0]

						if($property.Value.Contains(""*""))
						{
							$propertyValueExpression = ""`$object.""+$property.Name+"" "" + $propertyValuesOperator + "" '""+$property.Value.Replace(""*"", """").Trim().Split(""#"")[1+$idx].Split("" "", 3)[2,3] + ""'"" #This is shifted by one. 
							}
						else
						{
							$propertyValueExpression = ""`$object.""+$property.Name+"" "" + $propertyValuesOperator + "" "" +$property.Value.Replace(""*"", """").Trim().Split(""#"")[1+$idx].Split("" "", 3)[2,3] #This is shifted by one. 
						}

						$propertyValueResult = Invoke-Expression $propertyValueExpression
						if(!$propertyValueResult) 
						{
							$match = $false
							break;
						}
                    }

				}
			}

			if($match)
			{
                $scopeMatch = $true
                break
			}
		}
    }

	return $scopeMatch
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

function Print-Error($item)
{
    foreach ($err in $Error)
    {
        Write-Host ""$($item): Errors in get-all{0}: $($err)""
    }

	for($count=$Error.count-1;$count -ge 0;$count--)
    {
        $Error.RemoveAt($count)
    }
}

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
            $ListActiveSyncDeviceData
            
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
	}
}
