/*
 * Holds one asset's WMI objects for remote registry reads: a reusable parameter object per
 * registry value type, the registry class, and registry and WMI scopes. A caller assigns
 * Objregistry and the needed parameter object, then GetStringValue or GetBinaryValue writes hive,
 * subkey and value name into that shared object and invokes the registry method by name. Because
 * the parameter objects are shared, calls on one instance must not overlap. Dispose releases every
 * held object, including each scope ever assigned.
 */
using System;
using System.Collections.Generic;
using System.Management;
using Ralvorix.Service.Utilities;

namespace Ralvorix.Service.Domain.Wmi
{
	public class AssetWmiInfo : IDisposable
	{
		private ManagementBaseObject _mboParamsBin;
		private ManagementBaseObject _mboParamsDword;
		private ManagementBaseObject _mboParamsQword;
		private ManagementBaseObject _mboParamsEnumKey;
		private ManagementBaseObject _mboParamsEnumValues;
		private ManagementBaseObject _mboParamsExpanded;
		private ManagementBaseObject _mboParamsMulti;
		private ManagementBaseObject _mboParamsString;
		private ManagementClass _objregistry;
		private ManagementScopeDisposer _omsRegistry;
		private ManagementScopeDisposer _omsWmi;
		private ConnectionOptions _options;
		private bool _addedToComputerQueue;
		/// <summary>
		/// Every scope wrapper passed through SetScope, kept so Dispose also reaches replaced ones;
		/// the set lists each wrapper once.
		/// </summary>
		private readonly HashSet<ManagementScopeDisposer> _scopesList = new HashSet<ManagementScopeDisposer>();

		public AssetWmiInfo()
		{
		}

		public ManagementBaseObject MboParamsBIN
		{
			get { return _mboParamsBin; }
			set { _mboParamsBin = value; }
		}

		public ManagementBaseObject MboParamsDword
		{
			get { return _mboParamsDword; }
			set { _mboParamsDword = value; }
		}

		public ManagementBaseObject MboParamsQword
		{
			get { return _mboParamsQword; }
			set { _mboParamsQword = value; }
		}

		public ManagementBaseObject MboParamsEnumKey
		{
			get { return _mboParamsEnumKey; }
			set { _mboParamsEnumKey = value; }
		}

		public ManagementBaseObject MboParamsEnumValues
		{
			get { return _mboParamsEnumValues; }
			set { _mboParamsEnumValues = value; }
		}

		public ManagementBaseObject MboParamsExpanded
		{
			get { return _mboParamsExpanded; }
			set { _mboParamsExpanded = value; }
		}

		public ManagementBaseObject MboParamsMulti
		{
			get { return _mboParamsMulti; }
			set { _mboParamsMulti = value; }
		}

		public ManagementBaseObject MboParamsString
		{
			get { return _mboParamsString; }
			set { _mboParamsString = value; }
		}

		public ManagementClass Objregistry
		{
			get { return _objregistry; }
			set { _objregistry = value; }
		}

		public ManagementScope OmsRegistry
		{
			get => _omsRegistry?.Scope;
			set => SetScope(ref _omsRegistry, value);
		}

		public ManagementScope OmsWMI
		{
			get => _omsWmi?.Scope;
			set => SetScope(ref _omsWmi, value);
		}

		/// <summary>
		/// Disposes the current wrapper first, then either clears the field for null or stores the
		/// new scope as a wrapper and records it.
		/// </summary>
		private void SetScope(ref ManagementScopeDisposer s, ManagementScope x)
		{
			s?.Dispose();
			if (x == null)
			{
				s = null;
				return;
			}
			var scopeDisposer = (ManagementScopeDisposer) x;
			_scopesList.Add(scopeDisposer);
			s = scopeDisposer;
		}

		public ConnectionOptions Options
		{
			get { return _options; }
			set { _options = value; }
		}

		public bool AddedToComputerQueue
		{
			get { return _addedToComputerQueue; }
			set { _addedToComputerQueue = value; }
		}

		/// <summary>
		/// Objregistry must be assigned before any registry read, since every read routes through
		/// here.
		/// </summary>
		public ManagementBaseObject InvokeRegistryMethod(string methodName, ManagementBaseObject inParams,
			InvokeMethodOptions options)
		{
			return Objregistry.InvokeMethod(methodName, inParams, options);
		}

		/// <summary>
		/// Needs MboParamsString set first; when the invoke returns null, the result is null.
		/// </summary>
		public string GetStringValue(RegHive hive, string keyname, string valueName)
		{
			_mboParamsString[Key.RegHive] = hive;
			_mboParamsString["sSubKeyName"] = keyname;
			_mboParamsString["sValueName"] = valueName;
			// The returned object is disposed on leaving the block, after the value has been read
			// from it.
			using (var mboResult = InvokeRegistryMethod("GetStringValue", _mboParamsString,
				ScanUtils.DefaultInvokeOptions()))
			{
				return mboResult?["sValue"].ToString();
			}
		}

		/// <summary>
		/// Same steps as GetStringValue, using the binary parameter object and reading uValue as a
		/// byte array.
		/// </summary>
		public byte[] GetBinaryValue(RegHive hive, string keyname, string valueName)
		{
			_mboParamsBin[Key.RegHive] = hive;
			_mboParamsBin["sSubKeyName"] = keyname;
			_mboParamsBin["sValueName"] = valueName;
			using (var mboResult = InvokeRegistryMethod("GetBinaryValue", _mboParamsBin,
				ScanUtils.DefaultInvokeOptions()))
			{
				return (byte[]) mboResult?["uValue"];
			}
		}

		/// <summary>
		/// Fields are set to null after disposal, so a repeated call finds nothing left to release.
		/// </summary>
		public void Dispose()
		{
			_mboParamsBin?.Dispose();
			_mboParamsBin = null;

			_mboParamsDword?.Dispose();
			_mboParamsDword = null;

			_mboParamsQword?.Dispose();
			_mboParamsQword = null;

			_mboParamsEnumKey?.Dispose();
			_mboParamsEnumKey = null;

			_mboParamsEnumValues?.Dispose();
			_mboParamsEnumValues = null;

			_mboParamsExpanded?.Dispose();
			_mboParamsExpanded = null;

			_mboParamsMulti?.Dispose();
			_mboParamsMulti = null;

			_mboParamsString?.Dispose();
			_mboParamsString = null;

			_objregistry?.Dispose();
			_objregistry = null;

			// Disposes all recorded scopes, not only the two current ones, then forgets them.
			foreach (var scope in _scopesList)
			{
				scope?.Dispose();
			}
			_scopesList.Clear();
			_omsWmi = null;
			_omsRegistry = null;
		}
	}
}
