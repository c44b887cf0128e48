/*
 * Describes one scheduled task with start and end dates, title, description, type and rule ids,
 * and agent and team entries. The constructor sets nothing, so AgentDic and TeamDic start null and
 * callers must create them before adding entries.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Helpdesk;

public class Task
{
	/// <summary>
	/// Maps an int key to a bool flag per entry; TeamDic has the same shape.
	/// </summary>
	private Dictionary<int, bool> agentDic;
	private Dictionary<int, bool> teamDic;
	private DateTime date;
	private DateTime endDate;
	private string title;
	private string description;
	private int typeId;
	private int ruleId;
	private bool allDay;
	private bool showToTeam;

	public Task()
	{ }

	public Dictionary<int, bool> AgentDic { get => agentDic; set => agentDic = value; }
	public Dictionary<int, bool> TeamDic { get => teamDic; set => teamDic = value; }
	public DateTime Date { get => date; set => date = value; }
	public DateTime EndDate { get => endDate; set => endDate = value; }
	public string Title { get => title; set => title = value; }
	public string Description { get => description; set => description = value; }
	public int TypeId { get => typeId; set => typeId = value; }
	public int RuleId { get => ruleId; set => ruleId = value; }
	/// <summary>
	/// Nothing here ties AllDay to the time parts kept in Date and EndDate.
	/// </summary>
	public bool AllDay { get => allDay; set => allDay = value; }
	public bool ShowToTeam { get => showToTeam; set => showToTeam = value; }
}
