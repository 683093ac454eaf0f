// Stand-in for the shop plug-in's database (not the plug-in): funds, selections and purchases kept
// for the process. Nothing is bought or selected unless a test's own call sets it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SIS
{
	/// <summary>A component in the scene; the static calls fail while no instance is there.</summary>
	public class DBManager : MonoBehaviour
	{
		static DBManager instance;
		static readonly Dictionary<string, int> funds = new Dictionary<string, int>();
		static readonly Dictionary<string, List<string>> selected = new Dictionary<string, List<string>>();
		static readonly HashSet<string> purchased = new HashSet<string>();

		public static event Action updatedDataEvent;

		void Awake() { instance = this; }

		public static DBManager GetInstance() { return instance; }

		public static int GetFunds(string currency)
		{
			Require();
			int value;
			funds.TryGetValue(currency, out value);
			return value;
		}

		public static void IncreaseFunds(string currency, int value)
		{
			funds[currency] = GetFunds(currency) + value;
			if (updatedDataEvent != null) updatedDataEvent();
		}

		/// <summary>By group; a group with nothing selected has no entry.</summary>
		public static Dictionary<string, List<string>> GetAllSelected()
		{
			Require();
			Dictionary<string, List<string>> all = new Dictionary<string, List<string>>();
			foreach (KeyValuePair<string, List<string>> group in selected) all[group.Key] = new List<string>(group.Value);
			return all;
		}

		public static bool isPurchased(string id)
		{
			Require();
			return purchased.Contains(id);
		}

		/// <summary>For a test's own call only.</summary>
		public static void SetToPurchased(string id)
		{
			purchased.Add(id);
			IAPManager.Succeeded(id);
		}

		/// <summary>For a test's own call only.</summary>
		public static void SetToSelected(string group, string id)
		{
			if (!selected.ContainsKey(group)) selected[group] = new List<string>();
			selected[group].Add(id);
		}

		/// <summary>For a test's own call only: a fresh install.</summary>
		public static void Clear()
		{
			funds.Clear();
			selected.Clear();
			purchased.Clear();
		}

		static void Require()
		{
			if (!instance) throw new NullReferenceException("No DBManager in the scene.");
		}
	}

	public static class IAPManager
	{
		public static event Action<string> purchaseSucceededEvent;

		internal static void Succeeded(string id)
		{
			if (purchaseSucceededEvent != null) purchaseSucceededEvent(id);
		}
	}

	public class IAPContainer { }
}
