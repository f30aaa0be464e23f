using System;
using Brimeto.Sdc;
using Brimeto.Sde;

namespace Example
{
    /// <summary>
    /// Classifies a small cloud as a caller of Sdc.NET does.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Prints the library's versions, then each class group of a cloud at three heights.
        /// </summary>
        public static void Main()
        {
            Console.WriteLine("API version: " + Library.GetAPIVersion());
            Console.WriteLine("Library version: " + Library.GetLibraryVersion());

            using (var cloud = new Cloud(
                new double[] { 0, 1, 2, 0, 1, 2 },
                new double[] { 0, 0, 0, 1, 1, 1 },
                new double[] { 0, 0, 0, 3, 6, 6 }))
            using (var classifier = new ClassifierOutdoor())
            {
                classifier.AddClass(sdcClassificationOutdoorType.Ground);
                classifier.AddClass(sdcClassificationOutdoorType.Building);
                classifier.AutoClassify(cloud, (type, group) =>
                {
                    using (group)
                        Console.WriteLine((sdcClassificationOutdoorType)type + ": " + group.PointCount + " points");
                }, (progress, userData) => Console.WriteLine("Progress: " + progress.ToString("P0")));
            }
        }
    }
}
