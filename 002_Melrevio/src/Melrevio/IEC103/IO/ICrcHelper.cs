/*
 * CRC calculation contract, either over a whole byte array or over a slice starting from an
 * initial value.
 */
namespace Melrevio.IEC103.IO
{
	internal interface ICrcHelper
	{
		byte[] Calculate(byte[] initialValue, int offset, int length, byte[] input);
		byte[] Calculate(params byte[] input);
	}
}
