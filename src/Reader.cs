/*
 * Sequential cursor over one byte array: each read copies bytes from position and then advances
 * it. Init never resets position, so callers create a new Reader per asset. ReadInt32 uses the
 * machine's byte order, unlike AnimationLoad's byte-swapping helpers.
 */
using UnityEngine;
using System;

public class Reader
{
		private byte b;
		private byte[] bytes;
		private byte[] temp;
		private int position;

		public Reader ()
		{
		}

		public void Init (byte[] bytes)
		{
				this.bytes = bytes;

		}

		public void Read (byte[] bs, int index, int count)
		{
				for (int i=index; i<index+count; i++) {
						bs [i] = bytes [position++];	
				}
		}

		public byte ReadByte ()
		{
				b = bytes [position];
				position++;
				return b;
		}

		public byte[] ReadBytes (int count)
		{
				temp = new byte[count];
				for (int i=0; i<count; i++) {
						temp [i] = bytes [position + i];
				}
				position += count;
				return temp;
		}

		public int ReadInt32 ()
		{
				temp = new byte[4];
				for (int i=0; i<4; i++) {
						temp [i] = bytes [position + i];
				}
				position += 4;
				return BitConverter.ToInt32 (temp, 0);
		}

}
