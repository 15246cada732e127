/*
 * Holds one mail and the reward items attached to it. Only the constructor creates rewardList, and
 * both ReSetInfo overloads clear and refill it in place, so ReSetInfo needs an object built by the
 * constructor. Every path splits the reward text into ItemInfo entries the same way.
 */
using System.Collections.Generic;

public class MailInfo
{
	public MailInfo(int _id, string _title, string _content, string _reward, string _senderName, int _time, string _senderIcon, bool _hasRead)
	{
		this.id = _id;
		this.title = _title;
		this.content = _content;
		this.rewardList = new List<ItemInfo>();
		this.reward = _reward;
		// The reward text is a list of 'itemId:count' entries separated by ';'. For example,
		// '1001:5;1002:2' yields two ItemInfo with counts 5 and 2. Every entry must hold two
		// integers, or int.Parse or the index into idAndCount throws; empty entries are skipped, so an
		// empty string gives a mail without rewards.
		string[] rewardEntries = _reward.Split(new char[]
		{
			';'
		}, System.StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < rewardEntries.Length; i++)
		{
			string[] idAndCount = rewardEntries[i].Split(new char[]
			{
				':'
			});
			int itemId = int.Parse(idAndCount[0]);
			RefItem refItem = BaseRefDataSingleton<RefItemList>.Instance.GetRefItemByID(itemId);
			int itemCount = int.Parse(idAndCount[1]);
			// These entries use the RefItem constructor, so their itemId stays 0 and refItem is
			// whatever the lookup returned for the id.
			this.rewardList.Add(new ItemInfo(refItem, itemCount));
		}
		this.senderName = _senderName;
		this.time = _time;
		this.senderIcon = _senderIcon;
		this.hasRead = _hasRead;
	}

	public void ReSetInfo(int _id, string _title, string _content, string _reward, string _senderName, int _time, string _senderIcon, bool _hasRead)
	{
		this.id = _id;
		this.title = _title;
		this.content = _content;
		this.rewardList.Clear();
		this.reward = _reward;
		string[] rewardEntries = _reward.Split(new char[]
		{
			';'
		}, System.StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < rewardEntries.Length; i++)
		{
			string[] idAndCount = rewardEntries[i].Split(new char[]
			{
				':'
			});
			int itemId = int.Parse(idAndCount[0]);
			RefItem refItem = BaseRefDataSingleton<RefItemList>.Instance.GetRefItemByID(itemId);
			int itemCount = int.Parse(idAndCount[1]);
			this.rewardList.Add(new ItemInfo(refItem, itemCount));
		}
		this.senderName = _senderName;
		this.time = _time;
		this.senderIcon = _senderIcon;
		this.hasRead = _hasRead;
	}

	public void ReSetInfo(JsonValue _json)
	{
		this.id = _json.Get("Id").GetInt();
		this.title = _json.Get("MailTitle").GetString();
		this.content = _json.Get("MailContent").GetString();
		this.rewardList.Clear();
		this.reward = _json.Get("MailRewardString").GetString();
		string[] rewardEntries = this.reward.Split(new char[]
		{
			';'
		}, System.StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < rewardEntries.Length; i++)
		{
			string[] idAndCount = rewardEntries[i].Split(new char[]
			{
				':'
			});
			int itemId = int.Parse(idAndCount[0]);
			RefItem refItem = BaseRefDataSingleton<RefItemList>.Instance.GetRefItemByID(itemId);
			int itemCount = int.Parse(idAndCount[1]);
			this.rewardList.Add(new ItemInfo(refItem, itemCount));
		}
		this.senderName = _json.Get("MailSenderName").GetString();
		this.time = _json.Get("MailSendTime").GetInt();
		this.senderIcon = _json.Get("MailSenderIcon").GetString();
		// Any non-empty MailHasRead string marks the mail read, and an empty string means unread.
		this.hasRead = !_json.Get("MailHasRead").GetString().Equals(string.Empty);
	}

	public int id;

	public string title;

	public string content;

	public List<ItemInfo> rewardList;

	public string senderName;

	public int time;

	public string senderIcon;

	public bool hasRead;

	public string reward;
}
