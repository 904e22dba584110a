/*
 * Names five steps numbered 1 to 5; default zero is unnamed.
 */
namespace App.Holders
{
	internal enum Stage : uint
	{
		Step1 = 1u,
		Step2 = 2u,
		Step3 = 3u,
		Step4 = 4u,
		Step5 = 5u,
	}
}
