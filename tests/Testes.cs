using Xunit;

namespace velralix.Tests
{
    public class Testes
    {
        [Fact]
        public void Chave()
        {
            var licenca = new velralix();
            licenca.Generate_KEY();
            string chave = (string)licenca.Get_Key();
            Assert.Matches("^[0-9a-f]{40}$", chave);
            licenca.Generate_KEY();
            Assert.Equal(chave, licenca.Get_Key());
        }
    }
}
