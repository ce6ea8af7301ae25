/// <summary>
/// Decides whether an incentive prompt shows now.
/// </summary>
public abstract class PriorityEvaluatorBase
{
	public abstract bool Evaluate();
}
