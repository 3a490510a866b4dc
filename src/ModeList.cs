// Mission modes beyond the four types of the mission files (1 diary, 2 zombie day, 3 special, 4 daily).
public enum ModeList {
	MODE_CUSTOM = 5
}
