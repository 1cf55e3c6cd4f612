using System;
using System.Runtime.InteropServices;

#region standard data types

/// <summary>
/// Sequential layout keeps the four 32-bit fields in declared order, 16 bytes in total.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
struct ABCDStruct
{
    public UInt32 A;
    public UInt32 B;
    public UInt32 C;
    public UInt32 D;
};

#endregion

/// <summary>
/// Unirate market type. GooglePlay and AmazonAppstore supported now.
/// </summary>
public enum UniRateMarketType
{
	GooglePlay,
	AmazonAppstore
}
