/// <summary>
/// The four arithmetic operators a wheel can offer.
/// </summary>
public enum Operator
{
	Add,
	Subtract,
	Multiply,
	Divide,
}
