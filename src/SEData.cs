
/// <summary>
/// Sound effects for SoundMaster.PlaySE; each lower-cased name is both the clip and the table key.
/// </summary>
public enum SEData {
	MG_PITCHING
};
