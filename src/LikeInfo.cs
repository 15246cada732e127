/// <summary>
/// Holds one like entry copied field by field from JSON: both user ids, a role name and an icon
/// name.
/// </summary>
public class LikeInfo
{
	public LikeInfo(JsonValue _json)
	{
		this.UserId = _json.Get("UserId").GetInt();
		this.OtherUserId = _json.Get("OtherUserId").GetInt();
		this.RoleName = _json.Get("RoleName").GetString();
		this.RolerIcon = _json.Get("RolerIcon").GetString();
	}

	public int UserId;

	public int OtherUserId;

	public string RoleName;

	public string RolerIcon;
}
