// Device stand-in, module side: the body-fat / weighing / height module on the same link. It reads
// A5 5A frames, checks their check byte, and computes every reply from the request and its own
// state: the load on the platform (kg) and the person's height (cm), both from the command line,
// a tare, a weight scale and a height offset.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace win_iap_ymodem.Stubs
{
    partial class Device
    {
        const byte Progress = 0x64, Error = 0xC8;

        double load = 65, height = 170;
        double tare = 0, scale = 1, heightOffset = 0;

        /// <summary>
        /// Reads the rest of a frame after its A5: 5A, L, then L bytes, the last the check byte,
        /// the low byte of the sum of every byte after the header.
        /// </summary>
        void Frame()
        {
            byte[] head = Read(2);
            byte[] body = Read(head[1]);
            byte[] frame = new byte[] { 0xA5 }.Concat(head).Concat(body).ToArray();
            string hex = string.Join(" ", frame.Select(b => b.ToString("X2")));
            if (head[0] != 0x5A || body.Length < 2 || (byte)frame.Skip(2).Take(body.Length).Sum(b => b) != body.Last())
            {
                Console.WriteLine("bad frame, not answered: " + hex);
                return;
            }
            Console.WriteLine("frame: " + hex);

            int value = body.Length >= 4 ? body[2] << 8 | body[3] : 0;
            switch (body[1])
            {
                case 0x34:
                    Send(Reply(Progress, 50));
                    Pause();
                    tare = load;
                    Send(Reply(Progress, 0));
                    break;
                case 0x36:
                    Send(Value(0x36, (load - tare) * scale * 10), Reply(Progress, 0));
                    break;
                case 0x3B:
                    if (value == 0 || load == tare)
                    {
                        Send(Reply(Error, (byte)(value == 0 ? 1 : 2)));
                        break;
                    }
                    scale = value / 10.0 / (load - tare);
                    Send(Value(0x3B, value), Reply(Progress, 0));
                    break;
                case 0x35:
                    Send(Value(0x35, (height + heightOffset) * 10), Reply(Progress, 0));
                    break;
                case 0x33:
                    if (value == 0)
                    {
                        Send(Reply(Error, 1));
                        break;
                    }
                    heightOffset = value / 10.0 - height;
                    Send(Value(0x33, value), Reply(Progress, 0));
                    break;
                case 0x37:
                    BodyFat(body);
                    break;
                default:
                    Send(Reply(Error, 2));
                    break;
            }
        }

        /// <summary>
        /// Sends progress, then a result frame for every item the tool names and the completion
        /// frame, computed from the sex, age, height and weight of the request.
        /// </summary>
        void BodyFat(byte[] body)
        {
            bool male = body[2] == 'M';
            int age = body[3];
            double cm = (body[4] << 8 | body[5]) / 10.0, kg = (body[6] << 8 | body[7]) / 10.0;
            Console.WriteLine($"body fat: type {body[0]:X2}, {(male ? "male" : "female")}, {age} years, {cm:f1} cm, {kg:f1} kg");
            foreach (byte step in new byte[] { 25, 50, 75 })
            {
                Send(Reply(Progress, step));
                Pause();
            }

            double bmi = kg / (cm * cm / 10000);
            double fatPercent = Math.Max(3, 1.2 * bmi + 0.23 * age - (male ? 16.2 : 5.4));
            double idealFat = male ? 15 : 23;
            double standardWeight = 22 * cm * cm / 10000;
            var actual = Items(age, cm, kg, fatPercent, idealFat);
            var ideal = Items(age, cm, standardWeight, idealFat, idealFat);
            foreach (var items in new[] { ideal, actual })
            {
                items[70] = items[71] = standardWeight;
                items[72] = standardWeight - items[12];
                items[73] = standardWeight * idealFat / 100 - items[15];
                items[74] = ideal[60] - items[60];
            }

            var frames = new List<byte[]>();
            foreach (var item in actual)
            {
                int id = item.Key;
                double unit = id == 5 || id == 8 || id == 63 ? 1 : id >= 49 && id <= 53 || id == 62 ? 1000 : 10;
                double normal = ideal[id] * unit;
                if (id <= 7)
                {
                    byte level = (byte)Math.Max(1, Math.Min(15, Math.Round(8 + 10 * (item.Value * unit / normal - 1))));
                    frames.Add(Reply(Word(item.Value * unit).Concat(new[] { level }).Prepend((byte)id).ToArray()));
                }
                else
                {
                    double lower = Math.Max(0, normal * 0.9), upper = Math.Max(0, normal * 1.1);
                    frames.Add(Reply(new[] { (byte)id }.Concat(Word(item.Value * unit)).Concat(Word(upper)).Concat(Word(lower)).ToArray()));
                }
            }
            frames.Add(Reply(Progress, 0));
            Send(frames.ToArray());
        }

        /// <summary>
        /// The items 0–63 for one person, in the units the tool shows them in.
        /// </summary>
        static SortedDictionary<int, double> Items(int age, double cm, double kg, double fatPercent, double idealFat)
        {
            double bmi = kg / (cm * cm / 10000);
            double fat = kg * fatPercent / 100, lean = kg - fat;
            double water = 0.73 * lean, minerals = 0.07 * lean, muscle = lean - minerals, skeletal = 0.55 * lean;
            var items = new SortedDictionary<int, double>
            {
                [0] = fatPercent, [1] = water / kg * 100, [2] = skeletal / kg * 100,
                [3] = Math.Max(1, bmi - 16 + age / 20.0), [4] = bmi, [5] = 370 + 21.6 * lean,
                [6] = 0.055 * lean, [7] = Math.Max(0, 100 - 2 * Math.Abs(fatPercent - idealFat) - Math.Abs(bmi - 22)),
                [8] = Math.Round(age + (fatPercent - idealFat) / 2), [9] = lean, [10] = 0.38 * water,
                [11] = 0.59 * cm * cm / lean, [12] = kg, [13] = cm, [14] = 0.62 * water, [15] = fat,
                [16] = water, [17] = 0.2 * lean, [18] = minerals,
                [60] = muscle, [61] = skeletal, [62] = 0.75 + fatPercent / 200,
                [63] = 3 * (fatPercent < idealFat - 5 ? 0 : fatPercent > idealFat + 5 ? 2 : 1) + (bmi < 18.5 ? 0 : bmi < 25 ? 1 : 2) + 1,
            };
            // Right arm, left arm, trunk, right leg, left leg.
            double[] fatShare = { 0.06, 0.06, 0.5, 0.19, 0.19 }, leanShare = { 0.055, 0.055, 0.45, 0.22, 0.22 };
            for (int i = 0; i < 5; i++)
            {
                double segmentFat = fat * fatShare[i], segmentLean = lean * leanShare[i];
                items[19 + i] = segmentFat;
                items[24 + i] = muscle * leanShare[i];
                items[29 + i] = segmentFat / (segmentFat + segmentLean) * 100;
                items[34 + i] = muscle * leanShare[i] / (segmentFat + segmentLean) * 100;
                items[39 + i] = segmentLean;
                items[44 + i] = 0.73 * segmentLean;
                items[49 + i] = 0.38 + (fatPercent - idealFat) / 1000;
            }
            return items;
        }

        static byte[] Word(double value)
        {
            short word = (short)Math.Round(value);
            return new[] { (byte)(word >> 8), (byte)word };
        }

        static byte[] Value(byte command, double tenths)
        {
            return Reply(Word(tenths).Prepend(command).ToArray());
        }

        /// <summary>
        /// A5 5A, the number of bytes that follow, the payload and its check byte.
        /// </summary>
        static byte[] Reply(params byte[] payload)
        {
            byte length = (byte)(payload.Length + 1);
            byte check = (byte)(length + payload.Sum(b => b));
            return new byte[] { 0xA5, 0x5A, length }.Concat(payload).Append(check).ToArray();
        }

        void Send(params byte[][] frames)
        {
            Write(frames.SelectMany(frame => frame).ToArray());
        }

        static void Pause()
        {
            Thread.Sleep(150);
        }
    }
}
