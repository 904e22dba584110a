/// <summary>
/// Four fax coding schemes, valued 0 to 3 in declared order.
/// </summary>
internal enum FaxEncoding
{
	ModifiedHuffman,
	Group3_1D,
	Group3_2D,
	Group4_2D
}
