/*
 * Datalog device types numbered from one, so zero matches no member.
 */
namespace Elronex.AlphaService.Database.Models {

    public enum DatalogType {

        alphaScout = 1,
        G1 = 2,
        M7 = 3,
        SingleLineScout = 4,
        M1 = 5
    }
}
