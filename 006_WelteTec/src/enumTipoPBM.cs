/*
 * Numbers the eight supported programs from 1; no member is 0, so default(enumTipoPBM) names none.
 */
namespace WelteTec
{
	public enum enumTipoPBM : int
	{
		Orizon = 1,
		VidaLink = 2,
		EPharma = 3,
		TrnCenter = 4,
		FarmaciaPopular = 5,
		FuncCard = 6,
		PharmaLink = 7,
		GlobalSaude = 8
	}
}
