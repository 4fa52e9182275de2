/*
 * Holds one received datagram copied from the shared receive buffer so it can be parsed later on
 * the main thread.
 */
using UnityEngine;
using System;

public class UDPRequestBasic
{
	private int _bufferSize;
	/// <summary>
	/// Same size as the receive buffer, so a received size always fits.
	/// </summary>
	private byte[] _mainBuffer = new byte[1024];

	public UDPRequestBasic()
	{
	}

	public int GetBufferSize()
	{
		return _bufferSize;
	}

	public byte[] GetBuffer()
	{
		return _mainBuffer;
	}

	public void CopyBuffer(byte[] _buffer, int _size)
	{
		_bufferSize = _size;
		Buffer.BlockCopy(_buffer, 0, _mainBuffer, 0, _bufferSize);
	}

	public JSONObject GetBufferToJson()
	{
		// Decodes only the first _bufferSize bytes, so older data left in the buffer is ignored.
		return new JSONObject(System.Text.Encoding.UTF8.GetString(_mainBuffer, 0, _bufferSize));
	}
}
