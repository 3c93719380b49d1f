// Stand-in for the ParagonAI asset: what an AI does when idle (global namespace). Not the asset's code.
public enum IdleBehaviour
{
    Stand,
    Patrol,
    Search
}
