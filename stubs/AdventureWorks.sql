-- Stand-in for SQL Server's AdventureWorks: only Production.Product's columns that UrunHizmetleri
-- reads, with made-up products. ListPrice is numeric, since money can't take ListPrice+1.
CREATE SCHEMA Production;

CREATE TABLE Production.Product (
    ProductID int PRIMARY KEY,
    Name varchar(50) NOT NULL,
    ListPrice numeric(19, 4) NOT NULL,
    ProductSubcategoryID int,
    Class varchar(2),
    SellStartDate timestamp NOT NULL
);

INSERT INTO Production.Product VALUES
    (1, 'Dağ Bisikleti Kırmızı', 100.0000, 1, 'M', '2007-07-01'),
    (2, 'Dağ Bisikleti Mavi', 250.5000, 1, 'M', '2007-07-01'),
    (3, 'Dağ Bisikleti Siyah', 80.0000, 1, 'H', '2008-01-01'),
    (4, 'Yol Bisikleti', 400.2500, 2, 'L', '2008-01-01');
