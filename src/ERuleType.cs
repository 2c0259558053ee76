/// <summary>
/// Names two rule kinds, CollectScore and CollectWords, with the values 0 and 1.
/// </summary>
public enum ERuleType {
	CollectScore,
	CollectWords
}
