/*
 * Three gender values, with None as the zero and so default value.
 */
namespace Analytics
{
	public enum UserGender
	{
		None,
		Male,
		Female
	}
}
