using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Elronex.MessageHandling.Tests
{
    [TestClass]
    public class CommunicationTemplateTests
    {
        private class ReplyIs : CommunicationCheck
        {
            private readonly string expected;

            public ReplyIs(string expected) : base(3)
            {
                this.expected = expected;
            }

            public override bool Check(object parameter)
            {
                return expected.Equals(parameter);
            }
        }

        [TestMethod]
        public void OperationsRunInOrderAndRewriteTheCommandUntilTheReplyMeetsTheExpectation()
        {
            var device = new Mock<IDeviceReaderWriter>();
            device.SetupSequence(d => d.Read()).Returns("busy").Returns("ready").Returns("done");
            var first = new Command(new byte[] { 1 });
            var second = new Command(new byte[] { 2 });

            new CommunicationTemplate(new[]
            {
                new Operation(first, new Expectation(new ReplyIs("ready"))),
                new Operation(second, new Expectation(new ReplyIs("done")))
            }).Execute(device.Object);

            device.Verify(d => d.Write(first), Times.Exactly(2));
            device.Verify(d => d.Write(second), Times.Once());
        }
    }
}
