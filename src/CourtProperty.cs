/// <summary>
/// コートのカタログ
/// </summary>
[System.Serializable]
public class CourtProperty : ItemProperty<CourtProperty> {
}
