using UnityEngine;
public struct SBulletInfo
{
	/// <summary>
	/// Starts at -1 from the constructor, and IsValid treats only positive values as a live bullet.
	/// </summary>
	public float m_fFlyTime;
	public Vector3 m_vStart;
	public Vector3 m_vEnd;

	public ItemBase.EItemType m_eType;
	public int m_iLauncher;

	public int m_iNetwork;
	public int m_iNetworkID; // identification on network
	public int m_iNetworkNative;
	public int m_iTargetID;

	public int m_iScoreCloudScore;
	public string m_sScoreCloudName;

	/// <summary>
	/// The argument is ignored, so any int gives this default state, with fly time -1 and target ID
	/// -1.
	/// </summary>
	public SBulletInfo(int iSomething)
	{
		m_vStart = new Vector3(0.0f, 0.0f, 0.0f);
		m_vEnd = new Vector3(0.0f, 0.0f, 0.0f);
		m_eType = ItemBase.EItemType.EIT_None;
		m_fFlyTime = -1.0f;
		m_iLauncher = 0;

		m_iScoreCloudScore = 0;
		m_sScoreCloudName = string.Empty;

		m_iNetwork = 0;
		m_iNetworkID = 0;
		m_iNetworkNative = 0;
		m_iTargetID = -1;
	}

	/// <summary>
	/// Built with fly time -1, so IsValid returns false for it.
	/// </summary>
	public static SBulletInfo invalid = new SBulletInfo(0);

	public bool IsValid()
	{
		return (m_fFlyTime > 0.0f);
	}

	public void SetNetIDFar(int iID)
	{
		m_iNetworkID = iID;
	}

	/// <summary>
	/// Layout is 34 bytes: type at 0, launcher at 1 (low 8 bits only), then 4-byte fields for fly
	/// time, start x/y/z, end x/y/z and network ID at offsets 2 to 30. Byte order is the machine's
	/// own. Network, native, target and score fields are not sent.
	/// </summary>
	public byte[] ToByte()
	{
		byte[] data = new byte[34];

		data[0] = (byte)m_eType;
		data[1] = (byte)m_iLauncher;
		var flyTime = System.BitConverter.GetBytes(m_fFlyTime);
		var startX = System.BitConverter.GetBytes(m_vStart.x);
		// Y is sent relative to the level height, and FromByte adds it back. For example, y 12
		// with level Y 10 is sent as 2 and read back as 12 where level Y is also 10.
		var startY = System.BitConverter.GetBytes(m_vStart.y - StaticInfo.m_pGame.GetLevelY());
		var startZ = System.BitConverter.GetBytes(m_vStart.z);
		var endX = System.BitConverter.GetBytes(m_vEnd.x);
		var endY = System.BitConverter.GetBytes(m_vEnd.y - StaticInfo.m_pGame.GetLevelY());
		var endZ = System.BitConverter.GetBytes(m_vEnd.z);
		var networkID = System.BitConverter.GetBytes(m_iNetworkID);
		data[2] = flyTime[0];
		data[3] = flyTime[1];
		data[4] = flyTime[2];
		data[5] = flyTime[3];
		data[6] = startX[0];
		data[7] = startX[1];
		data[8] = startX[2];
		data[9] = startX[3];
		data[10] = startY[0];
		data[11] = startY[1];
		data[12] = startY[2];
		data[13] = startY[3];
		data[14] = startZ[0];
		data[15] = startZ[1];
		data[16] = startZ[2];
		data[17] = startZ[3];
		data[18] = endX[0];
		data[19] = endX[1];
		data[20] = endX[2];
		data[21] = endX[3];
		data[22] = endY[0];
		data[23] = endY[1];
		data[24] = endY[2];
		data[25] = endY[3];
		data[26] = endZ[0];
		data[27] = endZ[1];
		data[28] = endZ[2];
		data[29] = endZ[3];
		data[30] = networkID[0];
		data[31] = networkID[1];
		data[32] = networkID[2];
		data[33] = networkID[3];

		return data;
	}

	/// <summary>
	/// Reads the ToByte offsets and needs at least 34 bytes, or BitConverter throws. Fields outside
	/// the layout keep their current values.
	/// </summary>
	public void FromByte(byte[] data)
	{
		this.m_eType = (ItemBase.EItemType)data[0];
		this.m_iLauncher = data[1];
		float fFlyTime = System.BitConverter.ToSingle(data, 2);
		var x = System.BitConverter.ToSingle(data, 6);
		var y = System.BitConverter.ToSingle(data, 10);
		y += StaticInfo.m_pGame.GetLevelY();
		var z = System.BitConverter.ToSingle(data, 14);
		var x2 = System.BitConverter.ToSingle(data, 18);
		var y2 = System.BitConverter.ToSingle(data, 22);
		y2 += StaticInfo.m_pGame.GetLevelY();
		var z2 = System.BitConverter.ToSingle(data, 26);
		var iNetworkID = System.BitConverter.ToInt32(data, 30);

		this.m_iNetworkID = iNetworkID;
		this.m_fFlyTime = fFlyTime;
		this.m_vStart = new Vector3(x, y, z);
		this.m_vEnd = new Vector3(x2, y2, z2);
	}

	/// <summary>
	/// Starts from the defaults, so fields that are not sent, such as target ID, come out as -1 or
	/// zero.
	/// </summary>
	public static SBulletInfo CreateFromByte(byte[] data)
	{
		var info = new SBulletInfo(0);
		info.FromByte(data);
		return info;
	}
}
