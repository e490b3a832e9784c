namespace SydaVan.Core.PAF.Score
{
    /// <summary>
    /// The scores and change states of an incoming address against a PAF address (AddressScorer).
    /// </summary>
    public interface IAddressScorer
    {
        int BuildingScore { get; }
        int BuildingNamePerc { get; }
        int TopScore { get; }
        int BottomScore { get; }
        int OrganisationScore { get; }
        int OrganisationPerc { get; }
        int TFareScore { get; }
        int LocalityScore { get; }
        int LocalityPerc { get; }
        int OutCodeScore { get; }
        int InCodeScore { get; }
        int PostCodeScore { get; }
        int TopFieldMatchCount { get; }
        int BottomFieldMatchCount { get; }
        int FieldMatchCount { get; }
        int TopFieldMissFromRM { get; }
        bool AliasUsed { get; }
        ChangeState TownChanged { get; }
        ChangeState TFareChanged { get; }
        ChangeState POBoxChanged { get; }
        ChangeState HouseChanged { get; }
        ChangeState FlatChanged { get; }
        ChangeState BuildingChanged { get; }
        ChangeState OrganisationChanged { get; }
        /// <summary>
        /// The postcode has its own state enum, with no Removed, Minor or Major grades.
        /// </summary>
        PostcodeChangeState PostcodeChanged { get; }
        ChangeState AddressChanged { get; }
        int TotalScore { get; }
        /// <summary>
        /// The weighted members repeat the building, organisation, thoroughfare, locality, outcode,
        /// incode and postcode scores. TopScore, BottomScore and the percentages have no weighted
        /// form.
        /// </summary>
        int BuildingScoreWeighted { get; }
        int OrganisationScoreWeighted { get; }
        int TFareScoreWeighted { get; }
        int LocalityScoreWeighted { get; }
        int OutCodeScoreWeighted { get; }
        int InCodeScoreWeighted { get; }
        int PostCodeScoreWeighted { get; }
        int WeightedTotal { get; }
    }
}
