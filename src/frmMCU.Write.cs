/*
 * Builds Modbus RTU write-multiple-registers frames from the settings held in DevMCU and sends
 * them over a serial port, one register block per settings page chosen by Index; it also sets up
 * the form and starts device reads. WriteToMCU opens the port named by frmMain.devName and packs a
 * seven-byte header, the page's data and a CRC into one buffer. It then sends the frame, waits
 * half a second, drains whatever reply has arrived and closes the port. It sets WriteDataReady
 * whether the exchange worked or threw. frmMCU_Load creates DevMCU and the gas, parameter and
 * water objects that page 2 of the write dereferences, so it has to run before any write.
 * btnRead_Click runs ReadFromMCU on a new thread while both buttons are disabled.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace vd3
{
    public partial class frmMCU : Form
    {
        /// <summary>
        /// Writes one settings page to the device as a single frame and returns no result. Failures
        /// show up only as a logged exception text, and completion shows up only as WriteDataReady.
        /// It reads DevMCU, Index and frmMain.devName as they are when it runs, so those must be
        /// set before the call.
        /// </summary>
        private void WriteToMCU()
        {
            // Declared outside the try so the catch block can dispose a port that was created but
            // failed to open or to write.
            SerialPort port = null;
            try
            {
                WriteTypeReady = 0;
                // The largest frame built below is page 2 with Code 2: 7 header bytes, 114 data
                // bytes and 2 CRC bytes, 123 in all, so 250 bytes leaves room. The same buffer
                // also receives the reply.
                Byte[] messageBytes = new Byte[250];
                // Write cursor into messageBytes. After the CRC is appended, it equals the frame
                // length passed to Write.
                int a = 0;
                // Constructing the port does not open it. No parity and one stop bit are fixed
                // here, and the rate and data bits come from the class constants.
                port = new SerialPort(frmMain.devName, BAUDRATE, Parity.None, BITSDATA, StopBits.One);
                
                // Open throws if the named port is missing or already in use. Control then goes to
                // the catch, and the method still ends by setting WriteDataReady.
                port.Open();
               
                // Index picks the page. A value outside 0 to 7 matches no case, so the port is
                // opened and closed and nothing is sent.
                switch (Index)
                {
                    case 0: 
                        {                        
                            // Every case starts with the same seven header bytes: address,
                            // function, start register high then low, register count high then
                            // low, and data byte count. For example, 4000 is 0x0FA0, so it goes
                            // out as 0x0F then 0xA0.
                            UInt16 startRegister = 4000;
                            UInt16 numRegister = 12;
                            messageBytes[a++] = ADDRESS;
                            messageBytes[a++] = WRITE_MULTIPLE_REGISTERS;
                            messageBytes[a++] = (byte)(startRegister >> 8);
                            messageBytes[a++] = (byte)(startRegister);
                            messageBytes[a++] = (byte)(numRegister >> 8);
                            messageBytes[a++] = (byte)(numRegister);
                            // The byte count must equal twice the register count and the number of
                            // data bytes that follow. Here that is 12 registers and 24 bytes.
                            messageBytes[a++] = (byte)(numRegister * 2);
                            // The first register carries a zero high byte and Code in its low
                            // byte.
                            messageBytes[a++] = 0;
                            messageBytes[a++] = DevMCU.Code;
                            // Each two-byte item goes out with its odd-index byte first, so the
                            // array's byte order is swapped within every register. Number takes 4
                            // registers, and Version and DateInit take 3 each.
                            for (int I = 0; I < 4; I++)
                            {
                                messageBytes[a++] = DevMCU.Number[I*2 + 1];
                                messageBytes[a++] = DevMCU.Number[I*2];
                            }
                            for (int I = 0; I < 3; I++)
                            {
                                messageBytes[a++] = DevMCU.Version[I*2 + 1];
                                messageBytes[a++] = DevMCU.Version[I*2];
                            }
                            for (int I = 0; I < 3; I++)
                            {
                                messageBytes[a++] = DevMCU.DateInit[I*2 + 1];
                                messageBytes[a++] = DevMCU.DateInit[I*2];
                            }
                            
                            // Status fills the last register: 1 + 4 + 3 + 3 + 1 = 12 registers.
                            messageBytes[a++] = DevMCU.Status[1];
                            messageBytes[a++] = DevMCU.Status[0];
                            // The CRC covers the first a bytes, which is everything before the CRC
                            // itself, and is appended low byte first. A negative short is
                            // sign-extended by >>, but the cast to byte keeps only bits 8 to 15,
                            // so the high byte is still correct.
                            short CRCFull = CRC16Modbus(messageBytes, a);
                            messageBytes[a++] = (byte)CRCFull;
                            messageBytes[a++] = (byte)(CRCFull >> 8);                            
                            // On this page the frame is 7 + 24 + 2 = 33 bytes long.
                            port.Write(messageBytes, 0, a);
                            // A fixed wait gives the device time to answer. Bytes that arrive
                            // after it are not read in this call.
                            Thread.Sleep(500);
                            int count = port.BytesToRead;
                            // Any reply is read into the start of messageBytes, overwriting the
                            // sent frame. The bytes and the count Read returns are not used
                            // further here.
                            if (count > 0)  port.Read(messageBytes, 0, count); 
                            break;
                        }
                    case 1:
                        {
                            // This page has 8 registers: four enable flags, four ids, four adders,
                            // then a zero, CodeSpeed, the stop-bit code and CodeParity, one byte
                            // each.
                            UInt16 startRegister = 4100;
                            UInt16 numRegister = 8;
                            messageBytes[a++] = ADDRESS;
                            messageBytes[a++] = WRITE_MULTIPLE_REGISTERS;
                            messageBytes[a++] = (byte)(startRegister >> 8);
                            messageBytes[a++] = (byte)(startRegister);
                            messageBytes[a++] = (byte)(numRegister >> 8);
                            messageBytes[a++] = (byte)(numRegister);
                            messageBytes[a++] = (byte)(numRegister * 2);

                            // Each flag is sent as a single byte of 1 or 0, so the four flags fill
                            // two registers.
                            if (DevMCU.ChanelT) messageBytes[a++] = 1; else messageBytes[a++] = 0;
                            if (DevMCU.ChanelF) messageBytes[a++] = 1; else messageBytes[a++] = 0;
                            if (DevMCU.ChanelMD) messageBytes[a++] = 1; else messageBytes[a++] = 0;
                            if (DevMCU.ChanelP) messageBytes[a++] = 1; else messageBytes[a++] = 0;
                            // A disabled channel's id is sent as 0, whatever value IdT, IdF, IdMD
                            // or IdP holds.
                            if (DevMCU.ChanelT) messageBytes[a++] = DevMCU.IdT; else messageBytes[a++] = 0;
                            if (DevMCU.ChanelF) messageBytes[a++] = DevMCU.IdF; else messageBytes[a++] = 0;
                            if (DevMCU.ChanelMD) messageBytes[a++] = DevMCU.IdMD; else messageBytes[a++] = 0;
                            if (DevMCU.ChanelP) messageBytes[a++] = DevMCU.IdP; else messageBytes[a++] = 0;
                            messageBytes[a++] = DevMCU.AdderT;
                            messageBytes[a++] = DevMCU.AdderF;
                            messageBytes[a++] = DevMCU.AdderMD;
                            messageBytes[a++] = DevMCU.AdderP;
                            // The zero pads the high byte of the register whose low byte is
                            // CodeSpeed.
                            messageBytes[a++] = 0;
                            messageBytes[a++] = DevMCU.CodeSpeed;
                            // The subtraction is done in int and then truncated. A stored 1 goes
                            // out as 0 and 2 as 1, and a stored 0 would wrap to 255 in the default
                            // unchecked context.
                            messageBytes[a++] = (byte)(DevMCU.CodeStop - 1);
                            messageBytes[a++] = DevMCU.CodeParity;

                            short CRCFull = CRC16Modbus(messageBytes, a);
                            messageBytes[a++] = (byte)CRCFull;
                            messageBytes[a++] = (byte)(CRCFull >> 8);                            
                            port.Write(messageBytes, 0, a);
                            Thread.Sleep(500);
                            int count = port.BytesToRead;
                            if (count > 0) port.Read(messageBytes, 0, count); 
                            break;
                        }
                    case 2:
                        {
                            // The size of this page depends on DevMCU.Code. Any Code other than 1,
                            // 2 or 3 leaves numRegister at 0, and nothing is sent.
                            UInt16 startRegister = 4200;
                            UInt16 numRegister = 0;
                            // Code 2 needs 1 + 28 × 2 = 57 registers and Code 3 needs 1 + 3 × 2 =
                            // 7. Code 1 needs 2 flag registers plus 4 × 2 = 10. These counts must
                            // change whenever the matching loops below change.
                            if (DevMCU.Code == 1) numRegister = 10;
                            else if (DevMCU.Code == 2) numRegister = 57;
                            else if (DevMCU.Code == 3) numRegister = 7;
                           
                            if (numRegister > 0)
                            {
                                // Val is reused for every float: the value is stored in fValue and
                                // read back through byte1 to byte4. Each float goes out as byte2,
                                // byte1, byte4, byte3, which takes two registers.
                                Union Val;
                                Val = new Union();

                                messageBytes[a++] = ADDRESS;
                                messageBytes[a++] = WRITE_MULTIPLE_REGISTERS;
                                messageBytes[a++] = (byte)(startRegister >> 8);
                                messageBytes[a++] = (byte)(startRegister);
                                messageBytes[a++] = (byte)(numRegister >> 8);
                                messageBytes[a++] = (byte)(numRegister);
                                messageBytes[a++] = (byte)(numRegister * 2);

                                // The Code 2 layout is a register holding TypeGaz, then 28 floats,
                                // 114 data bytes in all. The byte count of 114 still fits in the
                                // single count byte.
                                if (DevMCU.Code == 2)
                                {
                                    messageBytes[a++] = 0;
                                    messageBytes[a++] = DevMCU.TypeGaz;
                                    // The case numbers fix the register order. Adding or moving a
                                    // component shifts every later register and requires changing
                                    // both the loop bound and the count of 57 above.
                                    for (int I = 0; I < 28; I++)
                                    {
                                        switch (I)
                                        {
                                            case 0: Val.fValue = DevMCU.CompGaz.CO2; break;
                                            case 1: Val.fValue = DevMCU.CompGaz.O2; break;
                                            case 2: Val.fValue = DevMCU.CompGaz.N2; break;
                                            case 3: Val.fValue = DevMCU.CompGaz.H2S; break;
                                            case 4: Val.fValue = DevMCU.CompGaz.CH4; break;
                                            case 5: Val.fValue = DevMCU.CompGaz.C2H6; break;
                                            case 6: Val.fValue = DevMCU.CompGaz.C3H8; break;
                                            case 7: Val.fValue = DevMCU.CompGaz.iC4H10; break;
                                            case 8: Val.fValue = DevMCU.CompGaz.nC4H10; break;
                                            case 9: Val.fValue = DevMCU.CompGaz.iC5H12; break;
                                            case 10: Val.fValue = DevMCU.CompGaz.nC5H12; break;
                                            case 11: Val.fValue = DevMCU.CompGaz.nC6H14; break;
                                            case 12: Val.fValue = DevMCU.CompGaz.nC7H16; break;
                                            case 13: Val.fValue = DevMCU.CompGaz.H2O; break;
                                            case 14: Val.fValue = DevMCU.CompGaz.H2; break;
                                            case 15: Val.fValue = DevMCU.CompGaz.Ar; break;
                                            case 16: Val.fValue = DevMCU.CompGaz.CO; break;
                                            case 17: Val.fValue = DevMCU.CompGaz.C2H4; break;
                                            case 18: Val.fValue = DevMCU.CompGaz.He; break;
                                            case 19: Val.fValue = DevMCU.CompGaz.C8H18; break;
                                            case 20: Val.fValue = DevMCU.CompGaz.C9H20; break;
                                            case 21: Val.fValue = DevMCU.CompGaz.C10H22; break;
                                            case 22: Val.fValue = DevMCU.CompGaz.rRo; break;
                                            case 23: Val.fValue = DevMCU.CompGaz.rN2; break;
                                            case 24: Val.fValue = DevMCU.CompGaz.rCO2; break;
                                            case 25: Val.fValue = DevMCU.CompGaz.Pbar; break;
                                            case 26: Val.fValue = DevMCU.CompGaz.Trh; break;
                                            case 27: Val.fValue = DevMCU.CompGaz.Prh; break;
                                        }
                                        messageBytes[a++] = Val.byte2;
                                        messageBytes[a++] = Val.byte1;
                                        messageBytes[a++] = Val.byte4;
                                        messageBytes[a++] = Val.byte3;
                                    }
                                }
                                else if (DevMCU.Code == 3)
                                {
                                    // The Code 3 layout is a register holding TypePar, then three
                                    // floats.
                                    messageBytes[a++] = 0;
                                    messageBytes[a++] = DevMCU.TypePar;
                                    for (int I = 0; I < 3; I ++)
                                    {
                                        switch (I)
                                        {
                                            case 0: Val.fValue = DevMCU.CompPar.Coefficient; break;
                                            case 1: Val.fValue = DevMCU.CompPar.Tcw; break;
                                            case 2: Val.fValue = DevMCU.CompPar.Pcw; break;
                                        }
                                        messageBytes[a++] = Val.byte2;
                                        messageBytes[a++] = Val.byte1;
                                        messageBytes[a++] = Val.byte4;
                                        messageBytes[a++] = Val.byte3;
                                    }
                                }
                                else
                                {
                                    // Only Code 1 can reach this branch, because numRegister is 0
                                    // for every other Code outside 2 and 3. The flags go out in
                                    // the order 1, 0, 3, 2, the same pairwise swap used for other
                                    // two-byte values. So the first register holds channels 0 and
                                    // 1, and the second holds channels 2 and 3.
                                    if (DevMCU.CompWater.RoChannel1) messageBytes[a++] = 1; else messageBytes[a++] = 0;
                                    if (DevMCU.CompWater.RoChannel0) messageBytes[a++] = 1; else messageBytes[a++] = 0;
                                    if (DevMCU.CompWater.RoChannel3) messageBytes[a++] = 1; else messageBytes[a++] = 0;
                                    if (DevMCU.CompWater.RoChannel2) messageBytes[a++] = 1; else messageBytes[a++] = 0;                                    
                                    // The four constants follow in channel order 0 to 3, two
                                    // registers each.
                                    for (int I = 0; I < 4; I++)
                                    {
                                        switch (I)
                                        {
                                            case 0: Val.fValue = DevMCU.CompWater.ConstRoChannel0; break;
                                            case 1: Val.fValue = DevMCU.CompWater.ConstRoChannel1; break;
                                            case 2: Val.fValue = DevMCU.CompWater.ConstRoChannel2; break;
                                            case 3: Val.fValue = DevMCU.CompWater.ConstRoChannel3; break;
                                        }
                                        messageBytes[a++] = Val.byte2;
                                        messageBytes[a++] = Val.byte1;
                                        messageBytes[a++] = Val.byte4;
                                        messageBytes[a++] = Val.byte3;
                                    }
                                }
                                // This CRC and send are inside the numRegister check, so an
                                // unrecognised Code produces no frame at all.
                                short CRCFull = CRC16Modbus(messageBytes, a);
                                messageBytes[a++] = (byte)CRCFull;
                                messageBytes[a++] = (byte)(CRCFull >> 8);                                
                                port.Write(messageBytes, 0, a);
                                Thread.Sleep(500);
                                int count = port.BytesToRead;
                                if (count > 0) port.Read(messageBytes, 0, count); 
                            }
                            break;
                        }
                    case 3:
                        {
                            // This page has 12 floats in 24 registers: the four Qmin values, the
                            // four Qmax values, then Tmin, Tmax, Pmin and Pmax.
                            UInt16 startRegister = 4300;
                            UInt16 numRegister = 24;
                            messageBytes[a++] = ADDRESS;
                            messageBytes[a++] = WRITE_MULTIPLE_REGISTERS;
                            messageBytes[a++] = (byte)(startRegister >> 8);
                            messageBytes[a++] = (byte)(startRegister);
                            messageBytes[a++] = (byte)(numRegister >> 8);
                            messageBytes[a++] = (byte)(numRegister);
                            messageBytes[a++] = (byte)(numRegister * 2);
                            Union Val;
                            Val = new Union();

                            // The case number sets each value's position. Changing the set of
                            // values also requires changing the loop bound and numRegister.
                            for (int I = 0; I < 12; I++)
                            {
                                switch (I)
                                {
                                    case 0: Val.fValue = DevMCU.Qmin1; break;
                                    case 1: Val.fValue = DevMCU.Qmin2; break;
                                    case 2: Val.fValue = DevMCU.Qmin3; break;
                                    case 3: Val.fValue = DevMCU.Qmin4; break;
                                    case 4: Val.fValue = DevMCU.Qmax1; break;
                                    case 5: Val.fValue = DevMCU.Qmax2; break;
                                    case 6: Val.fValue = DevMCU.Qmax3; break;
                                    case 7: Val.fValue = DevMCU.Qmax4; break;
                                    case 8: Val.fValue = DevMCU.Tmin; break;
                                    case 9: Val.fValue = DevMCU.Tmax; break;
                                    case 10: Val.fValue = DevMCU.Pmin; break;
                                    case 11: Val.fValue = DevMCU.Pmax; break;
                                }
                                messageBytes[a++] = Val.byte2;
                                messageBytes[a++] = Val.byte1;
                                messageBytes[a++] = Val.byte4;
                                messageBytes[a++] = Val.byte3;
                            }

                            short CRCFull = CRC16Modbus(messageBytes, a);
                            messageBytes[a++] = (byte)CRCFull;
                            messageBytes[a++] = (byte)(CRCFull >> 8);
                            port.Write(messageBytes, 0, a);
                            Thread.Sleep(500);
                            int count = port.BytesToRead;
                            if (count > 0) port.Read(messageBytes, 0, count); 
                            break;
                        }
                    case 4:
                        {
                            // This page has 50 registers: two registers for the four channel-type
                            // bytes and 48 for the 24 floats below.
                            UInt16 startRegister = 4400;
                            UInt16 numRegister = 50;
                            messageBytes[a++] = ADDRESS;
                            messageBytes[a++] = WRITE_MULTIPLE_REGISTERS;
                            messageBytes[a++] = (byte)(startRegister >> 8);
                            messageBytes[a++] = (byte)(startRegister);
                            messageBytes[a++] = (byte)(numRegister >> 8);
                            messageBytes[a++] = (byte)(numRegister);
                            messageBytes[a++] = (byte)(numRegister * 2);
                            // The types are sent pairwise swapped (1, 0, 3, 2), like the flags on
                            // page 2. The casts keep only the low 8 bits of each value.
                            messageBytes[a++] = (byte)DevMCU.TypeChannel1;
                            messageBytes[a++] = (byte)DevMCU.TypeChannel0;
                            messageBytes[a++] = (byte)DevMCU.TypeChannel3;
                            messageBytes[a++] = (byte)DevMCU.TypeChannel2; 

                            Union Val;
                            Val = new Union();

                            for (int I = 0; I < 24; I++)
                            {
                                switch (I)
                                {
                                    // The order is the four channel values, then the 4 mA and 20
                                    // mA corrections for AIN0 to AIN3, then C0 to C3, then the 4
                                    // mA and 20 mA values for AIN0 to AIN3.
                                    case 0: Val.fValue = DevMCU.Channel0; break;
                                    case 1: Val.fValue = DevMCU.Channel1; break;
                                    case 2: Val.fValue = DevMCU.Channel2; break;
                                    case 3: Val.fValue = DevMCU.Channel3; break;
                                    case 4: Val.fValue = DevMCU.Popravka4mA_AIN0; break;
                                    case 5: Val.fValue = DevMCU.Popravka20mA_AIN0; break;
                                    case 6: Val.fValue = DevMCU.Popravka4mA_AIN1; break;
                                    case 7: Val.fValue = DevMCU.Popravka20mA_AIN1; break;
                                    case 8: Val.fValue = DevMCU.Popravka4mA_AIN2; break;
                                    case 9: Val.fValue = DevMCU.Popravka20mA_AIN2; break;
                                    case 10: Val.fValue = DevMCU.Popravka4mA_AIN3; break;
                                    case 11: Val.fValue = DevMCU.Popravka20mA_AIN3; break;

                                    case 12: Val.fValue = DevMCU.C0; break;
                                    case 13: Val.fValue = DevMCU.C1; break;
                                    case 14: Val.fValue = DevMCU.C2; break;
                                    case 15: Val.fValue = DevMCU.C3; break;
                                    case 16: Val.fValue = DevMCU.Val4mA_AIN0; break;
                                    case 17: Val.fValue = DevMCU.Val20mA_AIN0; break;
                                    case 18: Val.fValue = DevMCU.Val4mA_AIN1; break;
                                    case 19: Val.fValue = DevMCU.Val20mA_AIN1; break;
                                    case 20: Val.fValue = DevMCU.Val4mA_AIN2; break;
                                    case 21: Val.fValue = DevMCU.Val20mA_AIN2; break;
                                    case 22: Val.fValue = DevMCU.Val4mA_AIN3; break;
                                    case 23: Val.fValue = DevMCU.Val20mA_AIN3; break;
                                }
                                messageBytes[a++] = Val.byte2;
                                messageBytes[a++] = Val.byte1;
                                messageBytes[a++] = Val.byte4;
                                messageBytes[a++] = Val.byte3;
                            }

                            short CRCFull = CRC16Modbus(messageBytes, a);
                            messageBytes[a++] = (byte)CRCFull;
                            messageBytes[a++] = (byte)(CRCFull >> 8);                            
                            port.Write(messageBytes, 0, a);
                            Thread.Sleep(500);
                            int count = port.BytesToRead;
                            if (count > 0) port.Read(messageBytes, 0, count); 
                            break;  
                        }
                    case 5: 
                        {
                            // This page has 12 registers: two registers for the four flag bytes
                            // and 5 floats × 2 registers.
                            UInt16 startRegister = 4500;
                            UInt16 numRegister = 12;
                            messageBytes[a++] = ADDRESS;
                            messageBytes[a++] = WRITE_MULTIPLE_REGISTERS;
                            messageBytes[a++] = (byte)(startRegister >> 8);
                            messageBytes[a++] = (byte)(startRegister);
                            messageBytes[a++] = (byte)(numRegister >> 8);
                            messageBytes[a++] = (byte)(numRegister);
                            messageBytes[a++] = (byte)(numRegister * 2);

                            // Unlike the channel flags, these four flags go out in the order
                            // written here, without a pairwise swap.
                            if (DevMCU.bQ) messageBytes[a++] = 1; else messageBytes[a++] = 0;
                            if (DevMCU.bCalibr) messageBytes[a++] = 1; else messageBytes[a++] = 0;
                            if (DevMCU.bP) messageBytes[a++] = 1; else messageBytes[a++] = 0;
                            if (DevMCU.bT) messageBytes[a++] = 1; else messageBytes[a++] = 0;

                            Union Val;
                            Val = new Union();

                            // The five floats are the DogQmin, DogQmax, DogT, DogP and DogQ
                            // limits, in that register order.
                            for (int I = 0; I < 5; I++)
                            {
                                switch (I)
                                {
                                    case 0: Val.fValue = DevMCU.DogQmin; break;
                                    case 1: Val.fValue = DevMCU.DogQmax; break;
                                    case 2: Val.fValue = DevMCU.DogT; break;
                                    case 3: Val.fValue = DevMCU.DogP; break;
                                    case 4: Val.fValue = DevMCU.DogQ; break;
                                }
                                messageBytes[a++] = Val.byte2;
                                messageBytes[a++] = Val.byte1;
                                messageBytes[a++] = Val.byte4;
                                messageBytes[a++] = Val.byte3;
                            }

                            short CRCFull = CRC16Modbus(messageBytes, a);
                            messageBytes[a++] = (byte)CRCFull;
                            messageBytes[a++] = (byte)(CRCFull >> 8);                            
                            port.Write(messageBytes, 0, a);
                            Thread.Sleep(500);
                            int count = port.BytesToRead;
                            if (count > 0) port.Read(messageBytes, 0, count); 
                            break;
                        }
                    case 6:
                        {
                            // This page has 4 registers. Protocol, Addres and Speed each sit in
                            // the low byte of their own register with a zero high byte. The last
                            // register packs the stop-bit code and Parity.
                            UInt16 startRegister = 4600;
                            UInt16 numRegister = 4;
                            messageBytes[a++] = ADDRESS;
                            messageBytes[a++] = WRITE_MULTIPLE_REGISTERS;
                            messageBytes[a++] = (byte)(startRegister >> 8);
                            messageBytes[a++] = (byte)(startRegister);
                            messageBytes[a++] = (byte)(numRegister >> 8);
                            messageBytes[a++] = (byte)(numRegister);
                            messageBytes[a++] = (byte)(numRegister * 2);
                            messageBytes[a++] = 0;
                            messageBytes[a++] = (byte)DevMCU.Protocol;
                            messageBytes[a++] = 0;
                            messageBytes[a++] = (byte)DevMCU.Addres;
                            messageBytes[a++] = 0;
                            messageBytes[a++] = (byte)DevMCU.Speed;
                            // Same offset as CodeStop on page 1: a stored 1 goes out as 0 and 2 as
                            // 1.
                            messageBytes[a++] = (byte)(DevMCU.StopBits - 1);
                            messageBytes[a++] = DevMCU.Parity;

                            short CRCFull = CRC16Modbus(messageBytes, a);
                            messageBytes[a++] = (byte)CRCFull;
                            messageBytes[a++] = (byte)(CRCFull >> 8);                            
                            port.Write(messageBytes, 0, a);
                            Thread.Sleep(500);
                            int count = port.BytesToRead;
                            if (count > 0) port.Read(messageBytes, 0, count);
                            break;
                        }
                    case 7:
                        {
                            // This page has 9 registers: zero and Mode, then HourReport and
                            // DateReport, six CurrentDate words, and ControlReset.
                            UInt16 startRegister = 4700;
                            UInt16 numRegister = 9;
                            messageBytes[a++] = ADDRESS;
                            messageBytes[a++] = WRITE_MULTIPLE_REGISTERS;
                            messageBytes[a++] = (byte)(startRegister >> 8);
                            messageBytes[a++] = (byte)(startRegister);
                            messageBytes[a++] = (byte)(numRegister >> 8);
                            messageBytes[a++] = (byte)(numRegister);
                            messageBytes[a++] = (byte)(numRegister * 2);
                            messageBytes[a++] = 0;
                            messageBytes[a++] = DevMCU.Mode;
                            messageBytes[a++] = DevMCU.HourReport;
                            messageBytes[a++] = DevMCU.DateReport; 
                            
                            for (int I = 0; I < 6; I++)
                            {
                                // Each CurrentDate element is split by shifting, high byte first,
                                // so only its low 16 bits reach the device.
                                messageBytes[a++] = (byte)(DevMCU.CurrentDate[I] >> 8);
                                messageBytes[a++] = (byte)DevMCU.CurrentDate[I];
                            }
                            // ControlReset is sent with the same in-register byte swap as Number
                            // and Status.
                            messageBytes[a++] = DevMCU.ControlReset[1];
                            messageBytes[a++] = DevMCU.ControlReset[0];

                            short CRCFull = CRC16Modbus(messageBytes, a);
                            messageBytes[a++] = (byte)CRCFull;
                            messageBytes[a++] = (byte)(CRCFull >> 8);                            
                            port.Write(messageBytes, 0, a);
                            Thread.Sleep(500);
                            int count = port.BytesToRead;
                            if (count > 0) port.Read(messageBytes, 0, count);
                            break;
                        }
                }
                // The normal path closes and then disposes the port. The catch path only disposes
                // it.
                port.Close();
                port.Dispose();
            }
            catch (Exception Ex)
            {
                // The exception text is added to the shared log list and not rethrown, so the
                // caller learns of the failure only through that list.
                frmMain.LogString.Add(Ex.ToString());
                if (port != null) port.Dispose();
            }
            // Set on both the success path and the exception path. It means the attempt is over,
            // not that the device accepted the frame.
            WriteDataReady = true;
        }
        /// <summary>
        /// Prepares the form: the value editors start hidden, the first page is selected, and
        /// DevMCU is rebuilt with default values.
        /// </summary>
        private void frmMCU_Load(object sender, EventArgs e)
        {
            txbValue.Hide();
            cmbValue.Hide();
            nudValue.Hide();
            nudValueFloat.Hide();
            // With all 96 integer bits set and scale 0, this decimal equals decimal.MaxValue,
            // 79,228,162,514,264,337,593,543,950,335. The next line sets decimal.MinValue, so the
            // float editor has no practical range limit of its own.
            nudValueFloat.Maximum = new decimal(-1, -1, -1, false, 0);
            nudValueFloat.Minimum = new decimal(-1, -1, -1, true, 0);
            dtpValue.Hide();
            // "HH" is the 24-hour hour, which btnWrite_Click parses from this text.
            dtpValue.CustomFormat = "HH:mm:ss dd.MM.yyyy"; 
            // The timer is enabled before DevMCU is assigned a few lines below.
            tmrMCU.Enabled = true;            
            cmbListPage.Text = "Информация о приборе";            
            lstMCU.Items.Clear();
            // A new MCU replaces any earlier instance. CompGaz, CompPar and CompWater are created
            // before DefaultVar runs, and page 2 of WriteToMCU dereferences all three.
            DevMCU = new MCU();
            DevMCU.CompGaz = new ComponentsGas();
            DevMCU.CompPar = new ComponentsPar();
            DevMCU.CompWater = new ComponentsWater();

            DevMCU.DefaultVar();
        }
        /// <summary>
        /// Starts a device read without blocking the UI thread, since the serial exchange includes
        /// fixed waits.
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            // Both buttons are disabled before the thread starts, so another click cannot begin a
            // second exchange on the same port while this one runs.
            btnRead.Enabled = false;
            btnWrite.Enabled = false;
            Thread thread;
            // A new Thread is a foreground thread by default, so the process stays alive until
            // ReadFromMCU returns.
            thread = new Thread(ReadFromMCU);
            thread.Priority = ThreadPriority.Normal;
            thread.Start();
        }
    }
}
