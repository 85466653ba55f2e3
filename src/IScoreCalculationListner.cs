/// <summary>
/// Gets a score by type, with bonus, combo, coins and perfect bonus returned as out values, and
/// adds score to the AI.
/// </summary>
public interface IScoreCalculationListner
{
	int GetScore(CScoreCalculation.eScoreType a_Type, out int aBonus, out int aCombo, out int aCoins, out int aPerfectBonus);

	void AddScoreToAI(int aScore);
}
