/// <summary>
/// Heuristic choices numbered from 1, Manhattan 1 through Custom1 6; 0 names none.
/// </summary>
public enum HeuristicFormula
{
    Manhattan = 1,
    MaxDXDY,
    DiagonalShortCut,
    Euclidean,
    EuclideanNoSQR,
    Custom1,
}
