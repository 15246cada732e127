/*
 * Holds one friend-relation record from JSON. It converts the Relation integer to RelationType and
 * uses 0 when CreatTime is null.
 */
using IO.Operations;

public class RelationInfo
{
	public RelationInfo(JsonValue _json)
	{
		this.UserId = _json.Get("UserId").GetInt();
		this.RoleName = _json.Get("RoleName").GetString();
		this.relationType = (RelationType)_json.Get("Relation").GetInt();
		this.otherUserId = _json.Get("OtherUserId").GetInt();
		this.otherRoleName = _json.Get("RoleName2").GetString();
		this.creatTime = ((!_json.Get("CreatTime").IsNull()) ? _json.Get("CreatTime").GetInt() : 0);
		this.isRead = _json.Get("IsRead").GetInt();
		// Ranking and icon come from different keys depending on which side of the record the
		// logged-in player is. If the local id is 7 and UserId is 7, PlayerRanking2 and RoleIcon2
		// are read; otherwise the plain keys are used.
		this.playerRanking = ((this.UserId != BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id) ? _json.Get("PlayerRanking").GetInt() : _json.Get("PlayerRanking2").GetInt());
		this.playerIcon = ((this.UserId != BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id) ? _json.Get("RoleIcon").GetString() : _json.Get("RoleIcon2").GetString());
	}

	public int UserId;

	public string RoleName;

	public RelationType relationType;

	public string otherRoleName;

	public int creatTime;

	public int playerRanking;

	public string playerIcon;

	public int otherUserId;

	public int isRead;
}
