// Stand-in for the ParagonAI asset: AI temperament (global namespace). Not the asset's code.
public enum AIType
{
    Balanced,
    Berserker
}
