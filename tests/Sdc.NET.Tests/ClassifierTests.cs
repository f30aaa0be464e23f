/*
 * Checks the classifier wrappers and their native library: the version numbers, the class groups
 * each classifier hands back for one five-point cloud, the SdeException AddClass throws for a
 * class number cast into each enum, null-argument checks and use after dispose. AssertGroups makes
 * a fresh cloud on each call, so one classifier can be run more than once. It runs AutoClassify
 * and records each group as a pair of class number and point count. Each test frees its
 * classifiers and clouds through using blocks.
 */
using System;
using System.Collections.Generic;
using Brimeto.Sdc;
using Brimeto.Sde;
using Xunit;

namespace Sdc.NET.Tests
{
    public class ClassifierTests
    {
        // Five points from z 0 to 10: two bands put three in the lower half and two in the upper.
        private static Cloud LowAndHighPoints()
        {
            return new Cloud(new double[] { 0, 1, 2, 3, 4 }, new double[] { 0, 0, 1, 1, 2 }, new double[] { 0, 1, 2, 7, 10 });
        }

        // Classifies the cloud, then checks each group's class and point count, in the order they
        // came, and that the last progress reported is 1.
        private static void AssertGroups(Classifier classifier, params (long, long)[] expected)
        {
            var groups = new List<(long, long)>();
            // Starting at 0 means the last assert passes only if the progress callback ran and its
            // last value was exactly 1.
            double progress = 0;
            using (Cloud cloud = LowAndHighPoints())
            {
                classifier.AutoClassify(cloud, (type, group) =>
                {
                    // The group is disposed inside the callback, right after its point count is
                    // read.
                    using (group)
                        groups.Add((type, group.PointCount));
                }, (done, userData) => progress = done);
            }
            Assert.Equal(expected, groups);
            Assert.Equal(1.0, progress);
        }

        [Fact]
        public void LibraryGivesTheNativeVersions()
        {
            Assert.Equal(new Version(1, 2, 0, 0), Library.GetAPIVersion());
            Assert.Equal(new Version(1, 2, 0, 17), Library.GetLibraryVersion());
        }

        [Fact]
        public void EachClassifierHandsBackItsAddedClassesWithTheirPoints()
        {
            using (var outdoor = new ClassifierOutdoor())
            using (var indoor = new ClassifierIndoor())
            using (var tunnel = new ClassifierTunnel())
            {
                outdoor.AddClass(sdcClassificationOutdoorType.Ground);
                outdoor.AddClass(sdcClassificationOutdoorType.PowerLines);
                indoor.AddClass(sdcClassificationIndoorType.Floor);
                indoor.AddClass(sdcClassificationIndoorType.Ceiling);
                tunnel.AddClass(sdcClassificationTunnelType.Ground);
                tunnel.AddClass(sdcClassificationTunnelType.TunnelShell);

                // Each pair is a class's numeric value and its point count. The tunnel is expected
                // to give value 2 first and then value 1, in the order its classes were added, so
                // groups are not expected to come sorted by number.
                AssertGroups(outdoor, (1, 3), (5, 2));
                AssertGroups(indoor, (1, 3), (4, 2));
                AssertGroups(tunnel, (2, 3), (1, 2));
            }
        }

        [Fact]
        public void AddClassOutsideItsEnumThrows()
        {
            using (var outdoor = new ClassifierOutdoor())
            using (var indoor = new ClassifierIndoor())
            using (var tunnel = new ClassifierTunnel())
            {
                Assert.Throws<SdeException>(() => outdoor.AddClass((sdcClassificationOutdoorType)6));
                Assert.Throws<SdeException>(() => indoor.AddClass((sdcClassificationIndoorType)5));
                Assert.Throws<SdeException>(() => tunnel.AddClass((sdcClassificationTunnelType)3));
            }
        }

        [Fact]
        public void AutoClassifyRejectsNullArguments()
        {
            using (var classifier = new ClassifierOutdoor())
            using (Cloud cloud = LowAndHighPoints())
            {
                // The test checks ParamName so that each null is reported against its own
                // argument.
                Assert.Equal("cloud", Assert.Throws<ArgumentNullException>(() => classifier.AutoClassify(null, (type, group) => { })).ParamName);
                Assert.Equal("classDelegate", Assert.Throws<ArgumentNullException>(() => classifier.AutoClassify(cloud, null)).ParamName);
            }
        }

        [Fact]
        public void DisposedClassifierCannotClassify()
        {
            var classifier = new ClassifierTunnel();
            // The classifier is disposed before use, so AutoClassify is expected to throw an
            // SdeException rather than classify.
            classifier.Dispose();
            using (Cloud cloud = LowAndHighPoints())
                Assert.Throws<SdeException>(() => classifier.AutoClassify(cloud, (type, group) => { }));
        }
    }
}
