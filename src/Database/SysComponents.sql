-- The system substances ("Laad systeemstoffen" of the substance manager): the build runs the
-- template script (Proteus.sql) and then this one with sqlite3 into SysComponents.sdf beside the
-- program. The substances are those the substance editor's designer lists; only their molar mass
-- (g/mol, from the formula) is given. No file of the program gives their other figures, so each
-- opens for editing until the user has filled them in.
INSERT INTO Components (ComponentID, Name, isMixture, Bron, MolecuulMassa, ZbFlag) VALUES
    (1, '1.1.1-trichloroethane', 0, 'Systeem', 133.40, -1),
    (2, '1.1-dichloroethylene', 0, 'Systeem', 96.94, -1),
    (3, '1.2-dichloroethane', 0, 'Systeem', 98.96, -1),
    (4, '1.2-dichloropropane', 0, 'Systeem', 112.99, -1),
    (5, '1.3-dichloro-1-propene', 0, 'Systeem', 110.97, -1),
    (6, 'acrolein', 0, 'Systeem', 56.06, -1),
    (7, 'acrylonitrile', 0, 'Systeem', 53.06, -1),
    (8, 'adipic acid', 0, 'Systeem', 146.14, -1);
